/*
 * Keeps the upgrade shop's labels current. Update rewrites the Day and Money texts every frame.
 * ConfirmColorText runs after each purchase in Upgrades. It shows the panel child for the current
 * plane and recolours every price text: green when affordable, red when not. A text already turned
 * yellow by a purchase keeps its colour.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class UIUpgrades : Singleton<UIUpgrades> {
    /// <summary>
    /// Needs at least five children, one per Plan index 0 to 4.
    /// </summary>
    public GameObject PanelUpgrades;
    public Text txtDay;
    public Text txtMoney;
    private GameManager game;
    private Upgrades upgrades;
    void Start () {
        game = Singleton<GameManager>.Instance;
        upgrades = Singleton<Upgrades>.Instance;
    }
	
	// Update is called once per frame
	void Update () {
        txtDay.text = "" + PlayerPrefs.GetInt("Day");
        txtMoney.text = PlayerPrefs.GetInt("Money") + " $";
    }

    /// <summary>
    /// _name is the upgrade just bought, and that entry is forced to the red branch. The buyer has
    /// already turned it yellow, so the yellow guard leaves it unchanged. BuyPlan passes "2", which
    /// matches no name, so there every entry is judged on money alone.
    /// </summary>
    public void ConfirmColorText(string _name) {
        for (int i = 0; i < 5; i++) {
            if (i == PlayerPrefs.GetInt("Plan")) {
                PanelUpgrades.transform.GetChild(i).gameObject.SetActive(true);
            }
            else {
                PanelUpgrades.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Affording the next plane is not enough to turn its price green. All eight Is flags must
        // also equal 1, the same test BuyPlan uses. For example, Money 900 and pricePlane[Plan]
        // 800 with Is5 at 0 turns the text red.
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricePlane[PlayerPrefs.GetInt("Plan")] && PlayerPrefs.GetInt("Is1") == 1 && PlayerPrefs.GetInt("Is2") == 1 && PlayerPrefs.GetInt("Is3") == 1 && PlayerPrefs.GetInt("Is4") == 1 && PlayerPrefs.GetInt("Is5") == 1 && PlayerPrefs.GetInt("Is6") == 1 && PlayerPrefs.GetInt("Is7") == 1 && PlayerPrefs.GetInt("Is8") == 1) {
            // Every colour change sits behind a check for yellow, so a purchased entry's yellow
            // marking survives.
            if (upgrades.txtPlan.color != Color.yellow) {
                upgrades.txtPlan.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtPlan.color != Color.yellow) {
                upgrades.txtPlan.color = Color.red;
            }
        }
        // The remaining blocks follow one pattern, each with its own price array: money at or
        // above the price gives green, and anything else gives red. For example, with Money 500,
        // pricedongcoday[Plan] 400 and _name "khoiluong", this text turns green.
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricedongcoday[PlayerPrefs.GetInt("Plan")] && _name != "dongcoday") {
            if (upgrades.txtdongcoday.color != Color.yellow) {
                upgrades.txtdongcoday.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtdongcoday.color != Color.yellow) {
                upgrades.txtdongcoday.color = Color.red;
            }
        }
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricekhoiluong[PlayerPrefs.GetInt("Plan")] && _name != "khoiluong") {
            if (upgrades.txtkhoiluong.color != Color.yellow) {
                upgrades.txtkhoiluong.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtkhoiluong.color != Color.yellow) {
                upgrades.txtkhoiluong.color = Color.red;
            }
        }
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricenhienlieu[PlayerPrefs.GetInt("Plan")] && _name != "nhienlieu") {
            if (upgrades.txtnhienlieu.color != Color.yellow) {
                upgrades.txtnhienlieu.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtnhienlieu.color != Color.yellow) {
                upgrades.txtnhienlieu.color = Color.red;
            }
        }
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricetaylai[PlayerPrefs.GetInt("Plan")] && _name != "taylai") {
            if (upgrades.txttaylai.color != Color.yellow) {
                upgrades.txttaylai.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txttaylai.color != Color.yellow) {
                upgrades.txttaylai.color = Color.red;
            }
        }
        // The name tested here is "masat", which is the string BuyMaSat passes.
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricemastat[PlayerPrefs.GetInt("Plan")] && _name != "masat") {
            if (upgrades.txtmasat.color != Color.yellow) {
                upgrades.txtmasat.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtmasat.color != Color.yellow) {
                upgrades.txtmasat.color = Color.red;
            }
        }
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricedongco[PlayerPrefs.GetInt("Plan")] && _name != "dongco") {
            if (upgrades.txtdongcow.color != Color.yellow) {
                upgrades.txtdongcow.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtdongcow.color != Color.yellow) {
                upgrades.txtdongcow.color = Color.red;
            }
        }
        // The price is checked against pricethuong11 and pricethuong21, the arrays shown and
        // charged, and not against pricethuong1 and pricethuong2.
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricethuong11[PlayerPrefs.GetInt("Plan")] && _name != "thuong1") {
            if (upgrades.txtthuong1.color != Color.yellow) {
                upgrades.txtthuong1.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtthuong1.color != Color.yellow) {
                upgrades.txtthuong1.color = Color.red;
            }
        }
        if (PlayerPrefs.GetInt("Money") >= upgrades.pricethuong21[PlayerPrefs.GetInt("Plan")] && _name != "thuong2") {
            if (upgrades.txtthuong2.color != Color.yellow) {
                upgrades.txtthuong2.color = new Color(0.12f, 0.6f, 0.18f);
            }
        }
        else {
            if (upgrades.txtthuong2.color != Color.yellow) {
                upgrades.txtthuong2.color = Color.red;
            }
        }
    }
}
