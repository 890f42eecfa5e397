/*
 * Runs a shop screen where the player previews, buys and equips skins, clothing and hairstyles on
 * a character model. Coins, ownership flags and the equipped index of each category are kept in
 * PlayerPrefs, with ownership stored through PlayerPrefsX as int arrays where 1 marks an owned
 * item. A tab button sets the category in modoTemporal, an item button shows a preview and stores
 * its index in itemTemporal, and the buy or equip button then acts on that pair. compruebaEquipado
 * rebuilds the model from the saved equipped indices, so a preview that is neither bought nor
 * equipped is dropped when the tab changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopController : MonoBehaviour{
	
	/// <summary>
	/// One bar per category; only the bar of the chosen tab is shown.
	/// </summary>
	public GameObject barraSkins, barraPelos, barraCamisetas;
	public Scrollbar sb;
	/// <summary>
	/// Hair index 0 shows pelo1, 2 shows pelo2, 3 shows pelo3 and 4 shows pelo4, while index 1
	/// shows none of them.
	/// </summary>
	public GameObject pelo1,pelo2,pelo3,pelo4;
	public GameObject Skin, Camiseta;
	public Material[] skinMaterials, ropaMaterials;
	/// <summary>
	/// Ownership flags and prices per item, indexed the same way as the matching buttons, labels
	/// and materials: 4 skins, 15 clothing items, 5 hairstyles.
	/// </summary>
	private int[] arrayOfSkins, arrayOfRopa, arrayOfHair, arrayPreciosSkins,arrayPreciosRopa,arrayPreciosHair;

	/// <summary>
	/// On each button, the child at index 1 is the marker that is lit for the equipped item.
	/// </summary>
	public Button[] buttonsSkins;
	public Button[] buttonsRopa;
	public Button[] buttonsOfHair;

	public Button botSkin, botRopa, bothair;
	private int skinActual, hairActual, ropaActual;

	/// <summary>
	/// modoTemporal is 0 for skins, 1 for hair, and any other value for clothing; itemTemporal is
	/// the index of the last previewed item. Both start at 0, so buying before any selection acts
	/// on skin 0.
	/// </summary>
	private int modoTemporal, itemTemporal;

	private int monedasTotales;
	public Text monedasTotalesText;

	/// <summary>
	/// The code in this class shows at most one of these two buttons at a time.
	/// </summary>
	public GameObject comprar, equipar;

	public Text[] preciosRopa ,preciosPelo,preciosSkin;

	public AudioSource click, compra, error;

	// Use this for initialization
	void Start () {
		// Both stay hidden until an item is previewed.
		comprar.SetActive (false);
		equipar.SetActive (false);

		monedasTotales = PlayerPrefs.GetInt ("monedasTotales", 0);
		actualizaMonedas ();


		skinActual = PlayerPrefs.GetInt ("skinActual", 0);
		hairActual = PlayerPrefs.GetInt ("hairActual", 0);
		ropaActual = PlayerPrefs.GetInt ("ropaActual", 0);

			// Prices must be filled in before any purchase, and this call also writes the price
			// labels.
			setPrecios ();

		arrayOfSkins = new int[4];
		arrayOfRopa = new int[15];
		arrayOfHair = new int[5];

		// An empty result is taken to mean no saved data for that category.
		arrayOfSkins = PlayerPrefsX.GetIntArray ("SkinsArray");
		arrayOfRopa = PlayerPrefsX.GetIntArray ("RopaArray");
		arrayOfHair = PlayerPrefsX.GetIntArray ("HairArray");

		// On first run a category starts with only item 0 owned and is saved at once, e.g. skins
		// become [1,0,0,0].
		if (arrayOfSkins.Length == 0) {
			arrayOfSkins = new int[4];
			for (int i = 0; i < arrayOfSkins.Length; i++) {
				arrayOfSkins [i] = 0;
			}
			arrayOfSkins [0] = 1;
			PlayerPrefsX.SetIntArray ("SkinsArray", arrayOfSkins);
			arrayOfSkins = PlayerPrefsX.GetIntArray ("SkinsArray");
		}
		if (arrayOfRopa.Length == 0) {
			arrayOfRopa = new int[15];
			for (int i = 0; i < arrayOfRopa.Length; i++) {
				arrayOfRopa [i] = 0;
			}
			arrayOfRopa [0] = 1;
			PlayerPrefsX.SetIntArray ("RopaArray", arrayOfRopa);
			arrayOfRopa = PlayerPrefsX.GetIntArray ("RopaArray");
		}
		if (arrayOfHair.Length == 0) {
			arrayOfHair = new int[5];
			for (int i = 0; i < arrayOfHair.Length; i++) {
				arrayOfHair [i] = 0;
			}
			arrayOfHair [0] = 1;
			PlayerPrefsX.SetIntArray ("HairArray", arrayOfHair);
			arrayOfHair = PlayerPrefsX.GetIntArray ("HairArray");
		}


		// These run after the arrays are loaded because their loops use the array lengths.
		compruebaArrays ();
		compruebaEquipado ();

		// A saved volume of 0 mutes all audio; the default of 1 leaves the listener volume as it
		// is.
		if (PlayerPrefs.GetInt ("volume", 1) == 0) {
			AudioListener.volume = 0;
		}
			AdsController.instance.ShowInterstitialAds();
	}

	/// <summary>
	/// Saves the coin count and refreshes its label. It is called after every change, so the stored
	/// value and the display stay in step.
	/// </summary>
	void actualizaMonedas(){
		PlayerPrefs.SetInt ("monedasTotales", monedasTotales);
		monedasTotalesText.text = "" + monedasTotales;
	}
	/// <summary>
	/// Prices are fixed in code: 800 per skin, 1200 per clothing item, and hair 3000, 1000, 2000,
	/// 3000, 4000 by index. The labels are filled in the same order, so preciosPelo[1] shows 1000.
	/// </summary>
	void setPrecios(){
		arrayPreciosSkins = new int[4];
		arrayPreciosRopa = new int[15];
		arrayPreciosHair = new int[5];

		for (int i = 0; i < 4; i++) {
			arrayPreciosSkins [i] = 0;
		}
		for (int i = 0; i < 15; i++) {
			arrayPreciosRopa [i] = 0;
		}
		for (int i = 0; i < 5; i++) {
			arrayPreciosHair [i] = 0;
		}


		arrayPreciosSkins [0] = 800;
		arrayPreciosSkins [1] = 800;
		arrayPreciosSkins [2] = 800;
		arrayPreciosSkins [3] = 800;

		arrayPreciosRopa [0] = 1200;
		arrayPreciosRopa [1] = 1200;
		arrayPreciosRopa [2] = 1200;
		arrayPreciosRopa [3] = 1200;
		arrayPreciosRopa [4] = 1200;
		arrayPreciosRopa [5] = 1200;
		arrayPreciosRopa [6] = 1200;
		arrayPreciosRopa [7] = 1200;
		arrayPreciosRopa [8] = 1200;
		arrayPreciosRopa [9] = 1200;
		arrayPreciosRopa [10] = 1200;
		arrayPreciosRopa [11] = 1200;
		arrayPreciosRopa [12] = 1200;
		arrayPreciosRopa [13] = 1200;
		arrayPreciosRopa [14] = 1200;

		arrayPreciosHair [0] = 3000;
		arrayPreciosHair [1] = 1000;
		arrayPreciosHair [2] = 2000;
		arrayPreciosHair [3] = 3000;
		arrayPreciosHair [4] = 4000;

		for (int i = 0; i < 4; i++) {
			preciosSkin [i].text = "" + arrayPreciosSkins [i];
		}
		for (int i = 0; i < 5; i++) {
			preciosPelo [i].text = "" + arrayPreciosHair [i];
		}
		for (int i = 0; i < 15; i++) {
			preciosRopa [i].text = "" + arrayPreciosRopa [i];
		}
	}

	/// <summary>
	/// For each owned item, hides its price label and makes its button fully opaque while keeping
	/// the RGB color. It runs again after each purchase, because a flag set there has to show on
	/// the buttons.
	/// </summary>
	void compruebaArrays(){
		for (int i=0 ; i< arrayOfSkins.Length; i++){
			if (arrayOfSkins[i] != 0){
				preciosSkin[i].gameObject.SetActive(false);

				Color tempColorBoton = buttonsSkins[i].image.color;
				buttonsSkins[i].image.color = new Color (tempColorBoton.r, tempColorBoton.g, tempColorBoton.b,1f);
			}

		}
		for (int i=0 ; i< arrayOfRopa.Length; i++){
			if (arrayOfRopa[i] != 0){
				preciosRopa[i].gameObject.SetActive(false);

				Color tempColorBoton = buttonsRopa[i].image.color;
				buttonsRopa[i].image.color = new Color (tempColorBoton.r, tempColorBoton.g, tempColorBoton.b,1f);
			}

		}
		for (int i=0 ; i< arrayOfHair.Length; i++){
			if (arrayOfHair[i] != 0){
				preciosPelo[i].gameObject.SetActive(false);

				Color tempColorBoton = buttonsOfHair[i].image.color;
				buttonsOfHair[i].image.color = new Color (tempColorBoton.r, tempColorBoton.g, tempColorBoton.b,1f);
			}

		}

	}
void Update(){
		// Escape leads back to the Splash scene, the same as volver.
		if (Input.GetKey(KeyCode.Escape)) {
			SceneManager.LoadScene("Splash");
		}
	}
/// <summary>
/// Resets every tab icon and bar, hides buy and equip, then reapplies the equipped look. Switching
/// tabs therefore discards any unbought preview.
/// </summary>
void desactivaBarras(){
		botSkin.image.sprite = Resources.Load<Sprite>("cuerpo_off");
		bothair.image.sprite = Resources.Load<Sprite>("pelo_off");
		botRopa.image.sprite = Resources.Load<Sprite>("ropa_off");

		barraSkins.SetActive (false);
		barraPelos.SetActive (false);
		barraCamisetas.SetActive (false);
		comprar.SetActive (false);
		equipar.SetActive (false);
		compruebaEquipado ();
	}

/// <summary>
/// Hides all four hair objects so the caller can then show at most one of them.
/// </summary>
void desactivaPelos(){
		pelo1.SetActive (false);
		pelo2.SetActive (false);
		pelo3.SetActive (false);
		pelo4.SetActive (false);
	}

public void botonSkinsPulsado(){
		click.Play ();
		// The reset comes before the bar opens, because desactivaBarras hides every bar, including
		// this one.
		desactivaBarras ();
		barraSkins.SetActive (true);
		modoTemporal = 0;
		botSkin.image.sprite = Resources.Load<Sprite>("cuerpo_on");
	}

public void botonPelosPulsado(){
		click.Play ();
		desactivaBarras ();
		barraPelos.SetActive (true);
		modoTemporal = 1;
		bothair.image.sprite = Resources.Load<Sprite>("pelo_on");
	}

public void botonCamisteasPulsado(){
		click.Play ();
		desactivaBarras ();
		barraCamisetas.SetActive (true);
		// Scrolls the clothing list back to its start each time this tab opens.
		sb.value = 0f;
		modoTemporal = 2;
		botRopa.image.sprite = Resources.Load<Sprite>("ropa_on");
	}
/// <summary>
/// Buys the previewed item if the coins cover its price. For example, with 2500 coins, buying hair
/// 2 for 2000 leaves 500, shows pelo2, sets HairArray[2] to 1 and saves hairActual as 2. With 700
/// coins, a skin at 800 plays the error sound and changes nothing.
/// </summary>
public void comprarPulsado(){
		if (modoTemporal == 0) {
			if (monedasTotales >= arrayPreciosSkins[itemTemporal]) {
				compra.Play ();
				comprar.SetActive (false);
				equipar.SetActive (true);
				// The coins are deducted and saved before the item is marked as owned.
				monedasTotales -= arrayPreciosSkins[itemTemporal];
				actualizaMonedas ();
				Skin.GetComponent<Renderer> ().material = skinMaterials [itemTemporal];
				arrayOfSkins [itemTemporal] = 1;
				PlayerPrefsX.SetIntArray ("SkinsArray", arrayOfSkins);
				compruebaArrays ();
				// A purchase equips the item at once; equiparPulsado also plays the click sound
				// after the purchase sound.
				equiparPulsado ();
			} else {
				error.Play ();
			}


		} else if (modoTemporal == 1) {
			if (monedasTotales >= arrayPreciosHair[itemTemporal]) {
				compra.Play ();
				comprar.SetActive (false);
				equipar.SetActive (true);
				monedasTotales -= arrayPreciosHair[itemTemporal];
				actualizaMonedas ();
				desactivaPelos ();
				// Uses the same index-to-object mapping as peloPulsado and compruebaEquipado.
				switch (itemTemporal) {
				case 0:
					pelo1.SetActive (true);
					break;
				case 1:
					break;
				case 2:
					pelo2.SetActive (true);
					break;
				case 3:
					pelo3.SetActive (true);
					break;
				case 4:
					pelo4.SetActive (true);
					break;
				default:
					break;
				}
				arrayOfHair [itemTemporal] = 1;
				PlayerPrefsX.SetIntArray ("HairArray", arrayOfHair);
				compruebaArrays ();
				equiparPulsado ();
			} else {
				error.Play ();
			}


		} else {
			// This branch handles modoTemporal 2 and any other value other than 0 or 1.
			if (monedasTotales >= arrayPreciosRopa[itemTemporal]) {
				compra.Play ();
				comprar.SetActive (false);
				equipar.SetActive (true);
				monedasTotales -= arrayPreciosRopa[itemTemporal];
				actualizaMonedas ();
				Camiseta.GetComponent<Renderer> ().material = ropaMaterials [itemTemporal];
				arrayOfRopa [itemTemporal] = 1;
				PlayerPrefsX.SetIntArray ("RopaArray", arrayOfRopa);
				compruebaArrays ();
				equiparPulsado ();
			} else {
				error.Play ();
			}

		}

	}
/// <summary>
/// Clears every equipped marker, reads the three saved indices (default 0), then lights their
/// markers and applies their materials and hairstyle. It is called from Start and on every tab
/// switch, which replaces any preview with the saved look.
/// </summary>
public void compruebaEquipado(){
		desactivaPelos ();
		for (int i = 0; i < arrayOfSkins.Length; i++) {
			buttonsSkins [i].transform.GetChild (1).gameObject.SetActive (false);

		}
		for (int i = 0; i < arrayOfHair.Length; i++) {
			buttonsOfHair [i].transform.GetChild (1).gameObject.SetActive (false);
		}
		for (int i = 0; i < arrayOfRopa.Length; i++) {
			buttonsRopa [i].transform.GetChild (1).gameObject.SetActive (false);
		}

		skinActual = PlayerPrefs.GetInt ("skinActual", 0);
		hairActual = PlayerPrefs.GetInt ("hairActual", 0);
		ropaActual = PlayerPrefs.GetInt ("ropaActual", 0);

		buttonsSkins[skinActual].transform.GetChild (1).gameObject.SetActive (true);
		buttonsOfHair [hairActual].transform.GetChild (1).gameObject.SetActive (true);
		buttonsRopa [ropaActual].transform.GetChild (1).gameObject.SetActive (true);

		Skin.GetComponent<Renderer>().material = skinMaterials[skinActual];
		Camiseta.GetComponent<Renderer>().material = ropaMaterials[ropaActual];

		switch (hairActual) {
		case 0:
			pelo1.SetActive (true);
			break;
		case 1:
			break;
		case 2:
			pelo2.SetActive (true);
			break;
		case 3:
			pelo3.SetActive (true);
			break;
		case 4:
			pelo4.SetActive (true);
			break;
		default:
			break;
		}
	}

/// <summary>
/// Saves itemTemporal as the equipped item of the current category and moves the marker to it. It
/// does not change the model, because the preview already shows that item.
/// </summary>
public void equiparPulsado(){
		click.Play ();
		if (modoTemporal == 0) {

			for (int i = 0; i < arrayOfSkins.Length; i++) {
				buttonsSkins [i].transform.GetChild (1).gameObject.SetActive (false);
			}
			buttonsSkins [itemTemporal].transform.GetChild (1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("skinActual", itemTemporal);
		} else if (modoTemporal == 1) {
			for (int i = 0; i < arrayOfHair.Length; i++) {
				buttonsOfHair [i].transform.GetChild (1).gameObject.SetActive (false);
			}
			buttonsOfHair [itemTemporal].transform.GetChild (1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("hairActual", itemTemporal);
		} else {
			for (int i = 0; i < arrayOfRopa.Length; i++) {
				buttonsRopa [i].transform.GetChild (1).gameObject.SetActive (false);
			}
			buttonsRopa [itemTemporal].transform.GetChild (1).gameObject.SetActive (true);
			PlayerPrefs.SetInt ("ropaActual", itemTemporal);
		}

	}
/// <summary>
/// Applies the skin material as a preview and remembers the index. The saved equipped skin is
/// unchanged until equip or buy is pressed. A flag of 1 shows equip instead of buy.
/// </summary>
public void skinPulsado(int numSkin){
		click.Play ();
		comprar.SetActive (true);
		equipar.SetActive (false);

		Skin.GetComponent<Renderer>().material = skinMaterials[numSkin];

		itemTemporal = numSkin;

		if (arrayOfSkins [numSkin] == 1) {
			comprar.SetActive (false);
			equipar.SetActive (true);
		}
	}

/// <summary>
/// Works like skinPulsado, but for the clothing material and arrayOfRopa.
/// </summary>
public void camisetaPulsado(int numCamiseta){
		click.Play ();
		comprar.SetActive (true);
		equipar.SetActive (false);

		Camiseta.GetComponent<Renderer>().material = ropaMaterials[numCamiseta];

		itemTemporal = numCamiseta;

		if (arrayOfRopa [numCamiseta] == 1) {
			comprar.SetActive (false);
			equipar.SetActive (true);
		}

	}

public void peloPulsado(int numPeinado){

		click.Play ();
		comprar.SetActive (true);
		equipar.SetActive (false);

		// All hair objects are hidden first, so previewing index 1 leaves the model without any of
		// the four.
		desactivaPelos ();
		switch (numPeinado) {
		case 0:
			pelo1.SetActive (true);
			break;
		case 1:
			break;
		case 2:
			pelo2.SetActive (true);
			break;
		case 3:
			pelo3.SetActive (true);
			break;
		case 4:
			pelo4.SetActive (true);
			break;
		default:
			break;
		}


		itemTemporal = numPeinado;

		if (arrayOfHair [numPeinado] == 1) {
			comprar.SetActive (false);
			equipar.SetActive (true);
		}

	}

/// <summary>
/// Plays the click sound, then leaves for the Splash scene without saving anything more, since
/// coins, ownership and equipped items are already saved whenever they change.
/// </summary>
public void volver(){
		click.Play ();
		SceneManager.LoadScene ("Splash");
	}
	

} 
