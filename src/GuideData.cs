/*
 * Holds one tutorial step: description text with its position, size and visibility, a button
 * rectangle, a time scale, arrow and skip flags, a highlight component path, and whether clicks
 * reach that component. getGuideDataList builds these steps from a JSON string.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideData : MonoBehaviour
{
	public int id;
	/// <summary>
	/// 描述文本
	/// </summary>
	public string description;
	
	/**
	 * 描述文本的位置
	 */
	public float descriptionPosition_X;
	public float descriptionPosition_Y;
	/// <summary>
	/// 显示描述
	/// </summary>
	public bool isShowDescription;
	public float description_Width;
	public float description_Height;
	
	/**
	 * 按钮的位置
	 */
	public float button_PosX;
	public float button_PosY;
	
	public int button_Width;
	public int button_Height;

	public float timeScale;
	/// <summary>
	/// true 显示箭头 false 不显示箭头
	/// </summary>
	public bool isViewArrow;
	/// <summary>
	/// 判断当前是否可以点击任意一个位置跳到下一步
	/// </summary>
	public bool isCanSkipOnClickScreen;
	public string hightLightComponentPath;
	/// <summary>
	/// true 执行该他组件里面的方法 false 当成完全遮罩
	/// </summary>
	public bool isClickComponentFun;
	
	public GuideData ()
	{
	}
	
	public List<GuideData> getGuideDataList (string jsontext)
	{
		// The JSON may be an array of step objects or a single object. JsonManagerHelper turns
		// each object into one string-typed table row, and each row is then mapped with a
		// GuideData template, so a single object yields a one-element list.
		List<GuideData> list = ToolsUtil.parseDataTableToList<GuideData>(new GuideData(), JsonManagerHelper.parseStringToDataTable(jsontext));
		return list;
	}
	
	public override string ToString ()
	{
		return "id=" + id + ",description=" + description +
			",descriptionPosition_X=" + descriptionPosition_X + ",descriptionPosition_Y=" + descriptionPosition_Y +
				",isShowDescription=" + isShowDescription + ",description_Width=" + description_Width + ",description_Height=" + description_Height +
				",highLightPosition_X=" + isClickComponentFun + ",highLightPosition_Y=" + isClickComponentFun + 
				",highLight_Width=" + hightLightComponentPath + ",highLight_Height=" + hightLightComponentPath + 
				",timeScale=" + timeScale +
				",isViewArrow=" + isViewArrow + ",isCanSkipOnClickScreen=" + isCanSkipOnClickScreen;
	}
}
