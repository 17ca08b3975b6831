/*
 * Builds the garage's paint and wheel pickers and lets the player buy and apply them. Each select
 * component creates one button per asset and stores it at the asset's id. Pressing a button calls
 * MnGarageUI, which buys an unowned item with player money, records it on the current car save,
 * saves, and refreshes every button's owned state. MnGarageUI.Start reapplies the saved paint and
 * wheel after marking ownership.
 */
using UnityEngine;

public class ColorButton : MonoBehaviour
{
	public UISprite sprite;
	int price;
	public GameObject priceObj;
	public UILabel priceLabel;
	byte assetId;

	public void SetButton(byte id, Color color)
	{
		assetId = id;
		sprite.color = color;
	}

	public void SetPrice(int value)
	{
		price = value;
		priceLabel.text = "$" + price.ToString();
		// Until UpdateButton runs, every button is shown as unowned.
		SetOwned(false);
	}

	void SetOwned(bool value)
	{
		// A price of 0 never shows a tag. A priced item shows its tag only while unowned.
		if (price == 0) {
			priceObj.SetActive(false);
		} else {
			priceObj.SetActive(!value);
		}
	}

	void SetSelect()
	{
	}

	public void Select()
	{
		Singleton<MnGarageUI>.ins.SelectColor(assetId);
		SetSelect();
	}

	public void UpdateButton()
	{
		SetOwned(Singleton<MnAssets>.ins.currentCarSave.paints.Get(assetId));
	}
}

public class ColorSelect : MonoBehaviour
{
	public GameObject colorButtonPrefab;
	public UIGrid grid;
	public ColorButton[] colorButtons;

	void Awake()
	{
		CreateButtons();
	}

	void CreateButtons()
	{
		colorButtons = new ColorButton[Singleton<MnAssets>.ins.dbColors.assets.Length];
		for (int i=0; i<colorButtons.Length; i++) {
			ColorButton cb = Instantiate(colorButtonPrefab).GetComponent<ColorButton>();
			cb.transform.SetParent(transform);
			cb.transform.Reset();
			AssetColor assetColor = Singleton<MnAssets>.ins.dbColors.GetByIndex(i) as AssetColor;
			cb.SetButton(assetColor.id, assetColor.color);
			cb.SetPrice(assetColor.price);
			// Buttons are stored by asset id, not by loop index. SelectColor(id) and UpdateButtons
			// rely on the ids covering 0 to Length-1.
			colorButtons[assetColor.id] = cb;
		}
		grid.Reposition();
	}

	public void UpdateButtons()
	{
		for (int i=0; i<colorButtons.Length; i++) {
			colorButtons[i].UpdateButton();
		}
	}

	public void SelectColor(byte id)
	{
		colorButtons[id].Select();
	}
}

public class WheelButton : MonoBehaviour
{
	public UISprite sprite;
	int price;
	public GameObject priceObj;
	public UILabel priceLabel;
	byte assetId;

	public void SetButton(byte id, string spriteName)
	{
		assetId = id;
		sprite.spriteName = spriteName;
	}

	public void SetPrice(int value)
	{
		price = value;
		priceLabel.text = "$" + price.ToString();
		SetOwned(false);
	}

	void SetOwned(bool value)
	{
		if (price == 0) {
			priceObj.SetActive(false);
		} else {
			priceObj.SetActive(!value);
		}
	}

	void SetSelect()
	{
	}

	public void Select()
	{
		Singleton<MnGarageUI>.ins.SelectWheel(assetId);
		SetSelect();
	}

	public void UpdateButton()
	{
		SetOwned(Singleton<MnAssets>.ins.currentCarSave.wheels.Get(assetId));
	}
}

public class WheelSelect : MonoBehaviour
{
	public GameObject wheelButtonPrefab;
	public UIGrid grid;
	public WheelButton[] wheelButtons;

	void Awake()
	{
		CreateButtons();
	}

	void CreateButtons()
	{
		// Wheel assets come from the second part database, and buttons are stored by asset id as
		// with colors.
		wheelButtons = new WheelButton[Singleton<MnAssets>.ins.dbParts.db0[1].assets.Length];
		for (int i=0; i<wheelButtons.Length; i++) {
			WheelButton wb = Instantiate(wheelButtonPrefab).GetComponent<WheelButton>();
			wb.transform.SetParent(transform);
			wb.transform.Reset();
			AssetWheel assetWheel = Singleton<MnAssets>.ins.dbParts.db0[1].GetByIndex(i) as AssetWheel;
			wb.SetButton(assetWheel.id, assetWheel.name);
			wb.SetPrice(assetWheel.price);
			wheelButtons[assetWheel.id] = wb;
		}
		grid.Reposition();
	}

	public void UpdateButtons()
	{
		for (int i=0; i<wheelButtons.Length; i++) {
			wheelButtons[i].UpdateButton();
		}
	}

	public void SelectWheel(byte id)
	{
		wheelButtons[id].Select();
	}
}

public class MnGarageUI : Singleton<MnGarageUI>
{
	public ColorSelect colorSelect;
	public WheelSelect wheelSelect;

	void Start()
	{
		colorSelect.UpdateButtons();
		wheelSelect.UpdateButtons();
		colorSelect.SelectColor(Singleton<MnAssets>.ins.currentCarSave.paint);
		wheelSelect.SelectWheel(Singleton<MnAssets>.ins.currentCarSave.wheel);
	}

	public void SelectColor(byte id)
	{
		AssetCarSave carSave = Singleton<MnAssets>.ins.currentCarSave;
		// An owned id is applied directly. An unowned id must be bought first, and a failed
		// purchase leaves the current paint unchanged. The id also serves as the database index.
		if (!carSave.paints.Get(id) && !Buy(ref carSave.paints, id, Singleton<MnAssets>.ins.dbColors.GetByIndex(id).price)) { return; }
		carSave.paint = id;
		carSave.Save();
		colorSelect.UpdateButtons();
		Singleton<MnGameUI>.ins.UpdateAll();
	}

	public void SelectWheel(byte id)
	{
		AssetCarSave carSave = Singleton<MnAssets>.ins.currentCarSave;
		if (!carSave.wheels.Get(id) && !Buy(ref carSave.wheels, id, Singleton<MnAssets>.ins.dbParts.db0[1].GetByIndex(id).price)) { return; }
		carSave.wheel = id;
		carSave.Save();
		wheelSelect.UpdateButtons();
		Singleton<MnGameUI>.ins.UpdateAll();
	}

	/// <summary>
	/// If money is short, a popup opens and nothing changes. Otherwise, for example, 500 money and
	/// a price of 300 leaves 200, marks the id owned and saves the player. The caller saves the
	/// car.
	/// </summary>
	bool Buy(ref bool[] owned, byte id, int price)
	{
		PlayerSave playerSave = Singleton<MnPlayer>.ins.playerSave;
		if (playerSave.money < price) {
			Singleton<MnPopup>.ins.Show(null);
			Singleton<MnPopup>.ins.infoLabel.text = Localization.Get("noMoney");
			return false;
		}
		playerSave.money -= price;
		ArrayEx.Set(ref owned, id, true, true);
		Singleton<MnPlayer>.ins.Save();
		return true;
	}

	public void Play()
	{
		// Loads scene index 4 through the loader.
		Singleton<MnLoader>.ins.LoadLevel(4, true);
	}
}
