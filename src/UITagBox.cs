using UnityEngine;

/// <summary>
/// UICheckbox是个全能的CheckBox，用来做Tag也可以，不过为了方便和功能分离，原则上使用该组件的道具应尽可能地不作其他用途，所以可以派生一个。父类中所有功能不作修改，可以让TagBox作一个更方便更细化的应用。
/// </summary>
public class UITagBox : UICheckbox {

	/// <summary>
	/// Checks this tag on click.
	/// </summary>

	void OnClick()
	{
		// Only sets the tag checked; clicking an already checked tag never unchecks it, so a group
		// always keeps one selected.
		if (base.enabled && isChecked == false)
		{
			isChecked = !isChecked;
		}
	}

	/// <summary>
	/// 比起调用enable TagBox也可以作为跳转功能被调用
	/// </summary>
	public void clickThisTagBox()
	{
		OnClick ();
	}

	/// <summary>
	/// 描试的gameObject.name可以作一对一对应的数据处理补充
	/// </summary>
	/// <returns>GameObject's name</returns>
	public string getObjectName()
	{
		return gameObject.name;
	}

	/// <summary>
	/// Gets the tag in same group by name.
	/// </summary>
	/// <returns>The tag in same group by name.</returns>
	/// <param name="nameStr">Name string.</param>
	public UITagBox getTagInSameGroupByName( string nameStr)
	{
		UITagBox tagBox = null;
		if(radioButtonRoot != null)
		{
			// The search covers only the direct children of radioButtonRoot; with no root it
			// returns null.
			tagBox = getTagByName(radioButtonRoot.gameObject,nameStr);
		}
		return tagBox;

	}

	/// <summary>
	/// Gets the tag by name from a father node in the same group.
	/// </summary>
	/// <returns>The tag by name.</returns>
	/// <param name="sameGroup">Same group.</param>
	/// <param name="nameStr">Name string.</param>
	public static UITagBox getTagByName( GameObject sameGroup,string nameStr)
	{
		UITagBox tagBox = null;
		if(sameGroup != null)
		{
			int count = sameGroup.transform.GetChildCount();
			for(int i = 0;i < count;++i)
			{
				Transform child   = sameGroup.transform.GetChild(i);

				UITagBox box = child.GetComponent<UITagBox>();

				// The name comparison ignores case, and the first matching child that has a
				// UITagBox wins.
				if(box!= null && child.name.Equals(nameStr, System.StringComparison.OrdinalIgnoreCase) )
				{
					tagBox = box;
					break;
				}

			}

		}

		return tagBox;
	}


}
