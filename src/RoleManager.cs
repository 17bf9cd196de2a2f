/*
 * Keeps the selected role id and the role count, each read lazily on first access, with -1 meaning
 * not yet read.
 */
using UnityEngine;

public class RoleManager : MonoBehaviour
{

    public static RoleManager instance;

    /// <summary>
    /// 当前角色Id
    /// </summary>
    private int _curRoleId = -1;
    public int cur_RoleId
    {
        get
        {
            if (_curRoleId == -1)
            {
                _curRoleId = UPlayerUtils.GetInt("CUR_ROLE_ID", (int)ItemIDCustom.Role1);
            }
            return _curRoleId;
        }
        set
        {
            // Reading cur_RoleId first loads the saved id, so the value is saved only when it
            // actually changes.
            if (cur_RoleId != value)
            {
                _curRoleId = value;
                UPlayerUtils.Save("CUR_ROLE_ID", value);
            }
        }
    }

    private int _count = -1;

    public int Count {
        get {
            if (_count == -1) {
                _count = DataManagerRole.getCount();
            }
            return _count;
        }
    }

    private void Awake()
    {
        instance = this;
    }
}
