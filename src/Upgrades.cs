/*
 * Holds per-plane price and stat tables, each indexed by the saved Plan, and runs the shop.
 * ConfirmShowSprite writes every price for the current plane, turns the upgrade texts red and
 * enables their buttons. Each Buy method checks Money, saves a stat to PlayerPrefs, marks its text
 * yellow and disables its button, charges through GameManager.ChangedMoney, and then asks
 * UIUpgrades.ConfirmColorText to recolour the rest. BuyPlan moves to the next plane index and
 * rebuilds the shop. ResetData returns to index 0.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class Upgrades : Singleton<Upgrades> {
    /// <summary>
    /// Copied from tocdomax[Plan] by Init, which Start, BuyPlan and ResetData each call.
    /// </summary>
    public float maxSpeed;
    public GameObject _Uplane;
    public Sprite[] plane;
    public Text txtPlan;
    public Text txtdongcow;
    public Text txtkhoiluong;
    public Text txtnhienlieu;
    public Text txttaylai;
    public Text txtmasat;
    public Text txtdongcoday;
    public Text txtthuong1;
    public Text txtthuong2;
    /// <summary>
    /// Every table is read at Plan, and BuyPlan lets Plan reach 4, so each array needs at least
    /// five entries.
    /// </summary>
    public int[] pricePlane;
    public int[] pricedongco;
    public int[] pricekhoiluong;
    public int[] pricenhienlieu;
    public int[] pricetaylai;
    public int[] pricemastat;
    public int[] pricedongcoday;
    /// <summary>
    /// pricethuong1 and pricethuong2 hold the values stored as Bonus1 and Bonus2. pricethuong11 and
    /// pricethuong21 are the prices displayed and charged.
    /// </summary>
    public int[] pricethuong1;
    public int[] pricethuong2;
    public int[] pricethuong11;
    public int[] pricethuong21;
    public float[] giatocRun;
    public float[] giatocFly;
    public float[] tieuthuFuel;
    public float[] tocdoroi1;
    public float[] tocdoroi2;
    public float[] tocdomax;
    public float[] tocdokhitangtoc;
    /// <summary>
    /// Mirrors Plan. BuyPlan saves statePlane + 1 rather than Plan + 1, so the two must agree.
    /// Start loads it, and ResetData zeroes it.
    /// </summary>
    public int statePlane;
    private GameManager game;
    // Use this for initialization
    void Start () {
        // ConfirmShowSprite runs before game is assigned, and it does not use game.
        ConfirmShowSprite();
        statePlane = PlayerPrefs.GetInt("Plan");
        game = Singleton<GameManager>.Instance;
        Init();
    }

    private void Init() {
        maxSpeed = tocdomax[PlayerPrefs.GetInt("Plan")];
        Debug.Log(maxSpeed);
    }

    public void ConfirmShowSprite() {
        // Each upgrade text's parent must carry a Button, because this method and
        // ChanedSpriteWhenBuy both reach it through transform.parent.
        _Uplane.GetComponent<Image>().sprite = plane[PlayerPrefs.GetInt("Plan")];
        //Load tien
        txtPlan.text = "" + pricePlane[PlayerPrefs.GetInt("Plan")] + "$";
        txtdongcoday.text = "" + pricedongcoday[PlayerPrefs.GetInt("Plan")] + "$";
        txtdongcow.text = "" + pricedongco[PlayerPrefs.GetInt("Plan")] + "$";
        txtkhoiluong.text = "" + pricekhoiluong[PlayerPrefs.GetInt("Plan")] + "$";
        txtmasat.text = "" + pricemastat[PlayerPrefs.GetInt("Plan")] + "$";
        txtnhienlieu.text = "" + pricenhienlieu[PlayerPrefs.GetInt("Plan")] + "$";
        txttaylai.text = "" + pricetaylai[PlayerPrefs.GetInt("Plan")] + "$";
        txtthuong1.text = "" + pricethuong11[PlayerPrefs.GetInt("Plan")] + "$";
        txtthuong2.text = "" + pricethuong21[PlayerPrefs.GetInt("Plan")] + "$";
        //Set mau default
        txtdongcoday.color = Color.red;
        txtdongcoday.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txtdongcow.color = Color.red;
        txtdongcow.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txtkhoiluong.color = Color.red;
        txtkhoiluong.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txtmasat.color = Color.red;
        txtmasat.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txtnhienlieu.color = Color.red;
        txtnhienlieu.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txttaylai.color = Color.red;
        txttaylai.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txtthuong1.color = Color.red;
        txtthuong1.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
        txtthuong2.color = Color.red;
        txtthuong2.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = true;
    }

    public void BuyPlan() {
        // The plane upgrade needs the money, a Plan below 4 and all eight Is flags at 1. For
        // example, at Plan 1 with Money 1000, pricePlane[1] 800 and every flag set, 800 is charged
        // and Plan becomes 2. At Plan 4 nothing happens.
        if (PlayerPrefs.GetInt("Money") >= pricePlane[PlayerPrefs.GetInt("Plan")] && PlayerPrefs.GetInt("Plan") < 4 && PlayerPrefs.GetInt("Is1") == 1 && PlayerPrefs.GetInt("Is2") == 1 && PlayerPrefs.GetInt("Is3") == 1 && PlayerPrefs.GetInt("Is4") == 1 && PlayerPrefs.GetInt("Is5") == 1 && PlayerPrefs.GetInt("Is6") == 1 && PlayerPrefs.GetInt("Is7") == 1 && PlayerPrefs.GetInt("Is8") == 1) {
            // The charge is pricePlane at the current index, read before Plan is advanced.
            game.ChangedMoney(-pricePlane[PlayerPrefs.GetInt("Plan")]);
            statePlane++;
            PlayerPrefs.SetInt("Plan", statePlane);
            // Save writes the new Plan to disk at once instead of waiting for application exit.
            PlayerPrefs.Save();
            _Uplane.GetComponent<Image>().sprite = plane[PlayerPrefs.GetInt("Plan")];
            // Rebuilds every price and resets the texts for the new index. After that,
            // ConfirmColorText recolours them all by money alone.
            ConfirmShowSprite();
            Singleton<CheckButtonUpgrades>.Instance.SetDefault();
            Singleton<UIUpgrades>.Instance.ConfirmColorText("2");
            Init();
        }
    }

    public void BuyDongCoDay() {
        // Each Buy method follows this order. The text is turned yellow before ConfirmColorText
        // runs, so the recolour skips the item just bought.
        if (PlayerPrefs.GetInt("Money") >= pricedongcoday[PlayerPrefs.GetInt("Plan")]) {
            SaveBuy("giatoctgspeed", giatocRun[PlayerPrefs.GetInt("Plan")]);
            ChanedSpriteWhenBuy(txtdongcoday);
            // Money is deducted by passing the negated price to ChangedMoney.
            game.ChangedMoney(-pricedongcoday[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("dongcoday");
        }
    }

    public void BuyDongCo() {
        if (PlayerPrefs.GetInt("Money") >= pricedongco[PlayerPrefs.GetInt("Plan")]) {
            SaveBuy("giatocfly", giatocFly[PlayerPrefs.GetInt("Plan")]);
            ChanedSpriteWhenBuy(txtdongcow);
            game.ChangedMoney(-pricedongco[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("dongco");
        }
    }

    public void BuyKhoiLuong() {
        if (PlayerPrefs.GetInt("Money") >= pricekhoiluong[PlayerPrefs.GetInt("Plan")]) {
            SaveBuy("doroi1", tocdoroi1[PlayerPrefs.GetInt("Plan")]);
            // Buying this writes the same doroi1 and doroi2 keys, with the same values, as
            // BuyMaSat.
            SaveBuy("doroi2", tocdoroi2[PlayerPrefs.GetInt("Plan")]);
            ChanedSpriteWhenBuy(txtkhoiluong);
            game.ChangedMoney(-pricekhoiluong[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("khoiluong");
        }
    }

    public void BuyMaSat() {
        if (PlayerPrefs.GetInt("Money") >= pricemastat[PlayerPrefs.GetInt("Plan")]) {
            SaveBuy("doroi1", tocdoroi1[PlayerPrefs.GetInt("Plan")]);
            SaveBuy("doroi2", tocdoroi2[PlayerPrefs.GetInt("Plan")]);
            ChanedSpriteWhenBuy(txtmasat);
            game.ChangedMoney(-pricemastat[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("masat");
        }
    }

    public void BuyNhienLieu() {
        if (PlayerPrefs.GetInt("Money") >= pricenhienlieu[PlayerPrefs.GetInt("Plan")]) {
            SaveBuy("nhienlieu", tieuthuFuel[PlayerPrefs.GetInt("Plan")]);
            ChanedSpriteWhenBuy(txtnhienlieu);
            game.ChangedMoney(-pricenhienlieu[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("nhienlieu");
        }
    }

    public void BuyTayLai() {
        if (PlayerPrefs.GetInt("Money") >= pricetaylai[PlayerPrefs.GetInt("Plan")]) {
            // Buying this stores tieuthuFuel under the nhienlieu key, as BuyNhienLieu does.
            SaveBuy("nhienlieu", tieuthuFuel[PlayerPrefs.GetInt("Plan")]);
            ChanedSpriteWhenBuy(txttaylai);
            game.ChangedMoney(-pricetaylai[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("taylai");
        }
    }

    public void BuyThuong1() {
        if (PlayerPrefs.GetInt("Money") >= pricethuong11[PlayerPrefs.GetInt("Plan")]) {
            ChanedSpriteWhenBuy(txtthuong1);
            // The bonus is saved as an int taken from pricethuong1[Plan]. The amount charged comes
            // from pricethuong11.
            PlayerPrefs.SetInt("Bonus1", pricethuong1[PlayerPrefs.GetInt("Plan")]);
            PlayerPrefs.Save();
            game.ChangedMoney(-pricethuong11[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("thuong1");
        }
    }

    public void BuyThuong2() {
        if (PlayerPrefs.GetInt("Money") >= pricethuong21[PlayerPrefs.GetInt("Plan")]) {
            ChanedSpriteWhenBuy(txtthuong2);
            PlayerPrefs.SetInt("Bonus2", pricethuong2[PlayerPrefs.GetInt("Plan")]);
            PlayerPrefs.Save();
            game.ChangedMoney(-pricethuong21[PlayerPrefs.GetInt("Plan")]);
            Singleton<UIUpgrades>.Instance.ConfirmColorText("thuong2");
        }
    }

    /// <summary>
    /// Yellow marks an upgrade as bought for this plane, and ConfirmColorText never recolours a
    /// yellow text. Disabling the Button component blocks repeat purchases until ConfirmShowSprite
    /// enables it again.
    /// </summary>
    public void ChanedSpriteWhenBuy(Text txtObject) {
        txtObject.color = Color.yellow;
        txtObject.gameObject.transform.parent.gameObject.GetComponent<Button>().enabled = false;
    }

    /// <summary>
    /// Saves right away, so a purchase persists even if the game closes before exit.
    /// </summary>
    public void SaveBuy(string key, float value) {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Deletes plane and upgrade keys only; Day and Money survive. Afterwards Plan and the Is flags
    /// read as 0, and the shop and top speed are back at the first plane.
    /// </summary>
    public void ResetData() {
        PlayerPrefs.DeleteKey("Plan");
        PlayerPrefs.DeleteKey("giatocfly");
        PlayerPrefs.DeleteKey("giatoctgspeed");
        PlayerPrefs.DeleteKey("doroi1");
        PlayerPrefs.DeleteKey("doroi2");
        PlayerPrefs.DeleteKey("nhienlieu");
        PlayerPrefs.DeleteKey("Bonus1");
        PlayerPrefs.DeleteKey("Bonus2");
        PlayerPrefs.DeleteKey("Is1");
        PlayerPrefs.DeleteKey("Is2");
        PlayerPrefs.DeleteKey("Is3");
        PlayerPrefs.DeleteKey("Is4");
        PlayerPrefs.DeleteKey("Is5");
        PlayerPrefs.DeleteKey("Is6");
        PlayerPrefs.DeleteKey("Is7");
        PlayerPrefs.DeleteKey("Is8");
        // statePlane must return to 0 to match the deleted Plan, or the next BuyPlan would save an
        // index that continues from the old plane.
        statePlane = 0;
        ConfirmShowSprite();
        Init();
    }

}
