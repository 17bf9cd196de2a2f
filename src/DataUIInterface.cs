/*
 * Exposes the free-version flag, the AD tip request and the current role ID to UI code through the
 * shared controllers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class DataUIInterface : DataInterface
{
	//检查是否免费版
	public bool IsNoChargeVersion()
	{
		return DataController.instance.Is_NoChargeVersion;
	}

	//免费publish的请求支持
	public void ShowADTip(int id)
	{
		DataController.instance.ShowADTip(id);
	}

	//获取当前角色的ID
	public int cur_RoleID
	{
		get
		{
			return RoleManager.instance.cur_RoleId;
		}
	}
}
