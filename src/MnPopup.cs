/*
 * Kept across loads: Show stores the accept and cancel lists and opens the window, and Accept or
 * Cancel closes it, then runs its list; a null cancel list runs nothing, and the lists stay stored
 * until the next Show.
 */
using System.Collections.Generic;
using UnityEngine;

public class MnPopup : Singleton<MnPopup>
{
	public GameObject window;
	public UILabel headerLabel, infoLabel, acceptLabel;
	public UISprite bgSprite, acceptSprite;
	public UI2DSprite characterSprite;
	List<EventDelegate> onAccept, onCancel;

	void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void Show(List<EventDelegate> onAccept, List<EventDelegate> onCancel = null)
	{
		this.onAccept = onAccept;
		this.onCancel = onCancel;
		window.SetActive(true);
	}

	public void SetSprite(Sprite sprite)
	{
		characterSprite.sprite2D = sprite;
	}

	public void Accept()
	{
		window.SetActive(false);
		EventDelegate.Execute(onAccept);
	}

	public void Cancel()
	{
		window.SetActive(false);
		EventDelegate.Execute(onCancel);
	}
}
