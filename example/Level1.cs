// Level 1, the ship shop: CustomizeController's uGUI screen, its buttons wired as the scene wires them.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Levels
{
	/// <summary>
	/// Every object the controller uses is built here and given to its fields, and each button's
	/// listener calls the controller with the scene's arguments: tab indices, the item's own
	/// object, or true and false for the confirmation.
	/// </summary>
	static void Level1()
	{
		// The black field behind the letterboxed view; found first, as ForceLandscape may find it.
		Make.Obj("Black Field Camera", typeof(Camera));
		Make.Obj("Main Camera", typeof(Camera));

		// The controller sits on the canvas, whose source plays the music and the effects.
		GameObject shop = Make.UI("CameraCanvas", null, typeof(Canvas), typeof(SaveLoad), typeof(CustomizeController), typeof(SoundEffect));
		// The canvas's one source plays CustomizeMusic on awake; the click, buy and error sounds
		// are clips with no source of their own.
		Make.Audio(shop, "CustomizeMusic", true);
		shop.GetComponent<SoundEffect>().soundEffect = Make.Clip("Click");
		CustomizeController c = shop.GetComponent<CustomizeController>();
		Transform canvas = shop.transform;
		c.itemStand = Make.Sprite("b_normal");
		c.itemSelected = Make.Sprite("b_selecionado");
		c.buySound = Make.Clip("Buy");
		c.errorSound = Make.Clip("Error");

		GameObject Press(string name, Transform parent, UnityAction action)
		{
			GameObject go = Make.UI(name, parent, typeof(Button), typeof(Image));
			go.GetComponent<Button>().onClick.AddListener(action);
			return go;
		}
		// Each item button shows itemStand and passes its own object, which holds the Name and
		// Price texts, to SelectItemButton; the lambda captures go, so each button sends its own.
		void Item(string name, Transform tab, string label, string price)
		{
			GameObject go = Make.UI(name, tab, typeof(Button), typeof(Image));
			go.GetComponent<Image>().sprite = c.itemStand;
			Make.Text("Name", go.transform, label);
			Make.Text("Price", go.transform, price);
			go.GetComponent<Button>().onClick.AddListener(() => c.SelectItemButton(go));
		}

		c.shipSpot = Make.Obj("ShipSpot");
		// The ship models under ShipSpot are named as the ship items' labels.
		Make.Obj("Exorion895", c.shipSpot.transform, Vector3.zero, typeof(Renderer));
		Make.Obj("Porticus", c.shipSpot.transform, Vector3.zero, typeof(Renderer));

		c.levelText = Make.Text("LevelText", canvas, string.Empty);
		c.goldText = Make.Text("GoldText", canvas, string.Empty);
		// Tabs are indexed 0 ships, 1 power-ups, 2 texture, 3 colour, in that order.
		Press("ShipsTabButton", canvas, () => c.TabButtonClick(0));
		Press("PowerUpsTabButton", canvas, () => c.TabButtonClick(1));
		Press("TextureTabButton", canvas, () => c.TabButtonClick(2));
		Press("ColorTabButton", canvas, () => c.TabButtonClick(3));

		c.shipTab = Make.UI("ShipsTab", canvas);
		Item("Exorion895Button", c.shipTab.transform, "Exorion895", "100");
		Item("PorticusButton", c.shipTab.transform, "Porticus", "150");

		c.powerUpTab = Make.UI("PowerUpsTab", canvas);
		Item("SpeedButton", c.powerUpTab.transform, "Velocidade", "10");
		Item("FireRateButton", c.powerUpTab.transform, "Taxa de disparos", "12");
		Item("ShieldButton", c.powerUpTab.transform, "Escudo", "50");
		Item("SimpleShotButton", c.powerUpTab.transform, "Disparo simples", "20");
		Item("SpiralShotButton", c.powerUpTab.transform, "Disparo espiral", "40");
		Item("HomingMissileButton", c.powerUpTab.transform, "Míssil teleguiado", "60");
		// Only the ships tab stays active, so the screen opens as tab 0 would show it.
		c.powerUpTab.SetActive(false);

		c.textureTab = Make.UI("TextureTab", canvas);
		c.textureTab.SetActive(false);
		c.buyColorScrollView = Make.UI("BuyColorScrollView", canvas);
		Press("BuyColorButton", c.buyColorScrollView.transform, c.BuyColor);
		c.buyColorScrollView.SetActive(false);
		c.colorScrollView = Make.UI("ColorScrollView", canvas, typeof(HSVPicker));
		c.picker = c.colorScrollView.GetComponent<HSVPicker>();
		c.colorScrollView.SetActive(false);
		// colorTab is the buy view itself; the picker's view is a separate object, hidden
		// alongside it.
		c.colorTab = c.buyColorScrollView;

		c.buyButton = Make.UI("BuyButton", canvas, typeof(Button), typeof(Image));
		GameObject buyText = Make.Text("BuyButtonText", c.buyButton.transform, "Comprar").gameObject;
		// The listener gets the label's object, not the button's, so BuyEquipItemButton receives
		// the text child.
		c.buyButton.GetComponent<Button>().onClick.AddListener(() => c.BuyEquipItemButton(buyText));
		c.buyButton.SetActive(false);

		// Hidden below the screen's bottom edge; StartGameButtonClick slides it up by 145.
		c.wavePanel = Make.UI("WavePanel", canvas).GetComponent<RectTransform>();
		c.wavePanel.anchorMax = new Vector2(1, 0);
		c.waveInfo = Make.Text("WaveInfo", c.wavePanel, string.Empty);
		c.waveInput = Make.Text("WaveInput", c.wavePanel, string.Empty);
		// Play lives in the panel that Start slides up, so it is off screen until Start is
		// pressed.
		Press("PlayButton", c.wavePanel, c.PlayButtonClick);
		Press("StartButton", canvas, c.StartGameButtonClick);
		Press("BackButton", canvas, c.BackButtonClick);

		c.warningsPanel = Make.UI("WarningsPanel", canvas, typeof(Draggable));
		c.warningText = Make.Text("WarningText", c.warningsPanel.transform, string.Empty);
		// OK only hides the warning; Yes and No share HideConfirmationPanel, told apart by true or
		// false.
		Press("OkButton", c.warningsPanel.transform, c.HideWarningsPanel);
		c.warningsPanel.SetActive(false);

		c.confirmationPanel = Make.UI("ConfirmationPanel", canvas);
		c.confirmationQuestion = Make.Text("ConfirmationQuestion", c.confirmationPanel.transform, string.Empty);
		Press("YesButton", c.confirmationPanel.transform, () => c.HideConfirmationPanel(true));
		Press("NoButton", c.confirmationPanel.transform, () => c.HideConfirmationPanel(false));
		c.confirmationPanel.SetActive(false);

		// Clear and disabled, so the fade covers nothing until the controller turns it on.
		c.fadeOutImage = Make.Image("FadeOut", canvas, Color.clear);
		c.fadeOutImage.enabled = false;
	}
}
