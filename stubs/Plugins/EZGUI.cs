// Stand-in for the EZ GUI controls that the scripts use: texts, sprites, panels with their
// managers, buttons, toggles, tabs and a scroll list. Nothing is drawn; panels are not
// deactivated (EZ GUI moves them off screen), the manager prints the panel it brings in.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";

	public Color color = Color.white;

	public void SetColor(Color c)
	{
		color = c;
	}
}

public class PackedSprite : MonoBehaviour
{
	public Color Color = Color.white;

	public int playingAnim = -1;

	public void PlayAnim(int index)
	{
		playingAnim = index;
	}
}

public class UIPanel : MonoBehaviour
{
}

public class UIPanelManager : MonoBehaviour
{
	public UIPanel CurrentPanel;

	private void Awake()
	{
		if (CurrentPanel == null)
		{
			CurrentPanel = FindPanel(transform, null);
		}
	}

	/// <summary>
	/// Finds a panel below this manager by name, or the first one when name is null.
	/// </summary>
	private static UIPanel FindPanel(Transform parent, string name)
	{
		foreach (Transform child in parent.children)
		{
			UIPanel panel = child.GetComponent<UIPanel>();
			if (panel != null && (name == null || panel.name == name))
			{
				return panel;
			}
			panel = FindPanel(child, name);
			if (panel != null)
			{
				return panel;
			}
		}
		return null;
	}

	public void BringIn(string panelName)
	{
		CurrentPanel = FindPanel(transform, panelName);
		Console.WriteLine("[panel] " + name + ": " + panelName);
	}

	public void Dismiss()
	{
		CurrentPanel = null;
		Console.WriteLine("[panel] " + name + ": -");
	}
}

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		PRESS,
		RELEASE,
		RELEASE_OUTSIDE,
		DRAG
	}

	public INPUT_EVENT evt;

	public UIButton targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public class UIButton : MonoBehaviour
{
	public string Text = "";

	public string methodToInvoke = "";

	public MonoBehaviour scriptWithMethodToInvoke;

	private List<EZInputDelegate> inputDelegates = new List<EZInputDelegate>();

	public void AddInputDelegate(EZInputDelegate del)
	{
		inputDelegates.Add(del);
	}

	/// <summary>
	/// Takes the other button's look (its material) and text.
	/// </summary>
	public void Copy(UIButton other)
	{
		Text = other.Text;
		if (renderer != null && other.renderer != null)
		{
			renderer.material = other.renderer.material;
		}
	}

	/// <summary>
	/// A touch on the button: the input delegates see PRESS then RELEASE, then the method runs.
	/// </summary>
	public void Tap()
	{
		POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS, targetObj = this };
		foreach (EZInputDelegate del in inputDelegates.ToArray())
		{
			del(ref ptr);
		}
		ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
		foreach (EZInputDelegate del in inputDelegates.ToArray())
		{
			del(ref ptr);
		}
		OnTap();
		if (scriptWithMethodToInvoke != null && methodToInvoke != "")
		{
			Engine.Call(scriptWithMethodToInvoke, methodToInvoke);
		}
	}

	protected virtual void OnTap()
	{
	}
}

public class UIBtnChangePanel : UIButton
{
}

public class UIStateToggleBtn : UIButton
{
	public string[] states = { "On", "Off" };

	private int state;

	public string StateName
	{
		get { return states[state]; }
	}

	public void SetToggleState(string stateName)
	{
		for (int i = 0; i < states.Length; i++)
		{
			if (string.Equals(states[i], stateName, StringComparison.OrdinalIgnoreCase))
			{
				state = i;
			}
		}
	}

	protected override void OnTap()
	{
		state = (state + 1) % states.Length;
	}
}

public class UIPanelTab : UIButton
{
	public UIPanelManager panelManager;

	public UIPanel panel;

	public int state;

	public void SetState(int s)
	{
		state = s;
	}

	protected override void OnTap()
	{
		panelManager.BringIn(panel.name);
	}
}

public interface IUIListObject
{
	int Index { get; }
}

public class UIListItem : UIButton, IUIListObject
{
	public int Index { get; set; }
}

public delegate void ItemSnappedDelegate(IUIListObject item);

public class UIScrollList : MonoBehaviour
{
	private List<ItemSnappedDelegate> snapDelegates = new List<ItemSnappedDelegate>();

	public void AddItemSnappedDelegate(ItemSnappedDelegate del)
	{
		snapDelegates.Add(del);
	}

	/// <summary>
	/// Scrolls until the item with this index is centred; the delegates are told of it.
	/// </summary>
	public void SnapToItem(int index)
	{
		foreach (Transform child in transform.children)
		{
			UIListItem item = child.GetComponent<UIListItem>();
			if (item != null && item.Index == index)
			{
				foreach (ItemSnappedDelegate del in snapDelegates)
				{
					del(item);
				}
			}
		}
	}
}
