/*
 * Sets a role's icon from item data; RefeshImg shows the frame only while RoleUI exists with this
 * role current, so rerun it when selection changes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选人界面的人物图标：显示人物图标，选中的人物显示选中框
/// </summary>
public class RoleIconItem : MonoBehaviour
{
    public Image icon;
    public GameObject selectObj;
    private int roleId;

    public void Init(int roleId)
    {
        this.roleId = roleId;
        ImageUtil.SetSprite(icon, DataManagerItem.getDataByID(roleId).icon);
        RefeshImg();
    }

    public void RefeshImg()
    {
        selectObj.SetActive(RoleUI.Instance != null && RoleUI.Instance.curRoleId == roleId);
    }
}
