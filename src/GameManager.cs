/*
 * Keeps the day counter and saved money, and runs the danger checks for the plane. CanhBaoNguyHiem
 * starts a poll every 0.1 s. When the Plane's alpha exceeds 30 in magnitude or its height exceeds
 * 28, the poll arms a warning, plays the alarm and schedules a recheck 3 s later. The recheck
 * either makes the plane Fall or clears the warning.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public GameObject docao;

    public GameObject alpha;

    public GameObject plan;

    public int money;

    private int day;

    private bool isCanhBao;

    private UIController uicontroller;

    private AudioManager audio;

    private void Start()
    {
        uicontroller = Singleton<UIController>.Instance;
        audio = Singleton<AudioManager>.Instance;
        MyAdvertisement.DoSign();
    }

    public void Day()
    {
        day = PlayerPrefs.GetInt("Day");
        day++;
        PlayerPrefs.SetInt("Day", day);
        PlayerPrefs.Save();
        // CancelInvoke also stops the CheckCanhBao poll and any pending recheck on this component.
        CancelInvoke();
    }

    public void Play()
    {
        docao.GetComponent<Animator>().Play("DIdle");
        alpha.GetComponent<Animator>().Play("AIdle");
    }

    public void CanhBaoNguyHiem()
    {
        isCanhBao = false;
        InvokeRepeating("CheckCanhBao", 0.1f, 0.1f);
    }

    private void CheckCanhBao()
    {
        // Both tests sit under one flag check, so a single tick can arm both warnings at once.
        if (!isCanhBao)
        {
            if (Mathf.Abs(plan.GetComponent<Plane>().alpha) > 30f)
            {
                Invoke("CanhBaoAlphaTrong3S", 3f);
                isCanhBao = true;
                alpha.GetComponent<Animator>().SetBool("Dange", true);
                audio.CanhBao();
            }
            if (plan.transform.position.y > 28f)
            {
                Invoke("CanhBaoDoCaoTrong3S", 3f);
                isCanhBao = true;
                docao.GetComponent<Animator>().SetBool("Dange", true);
                audio.CanhBao();
            }
        }
    }

    private void CanhBaoAlphaTrong3S()
    {
        if (Mathf.Abs(plan.GetComponent<Plane>().alpha) > 30f)
        {
            CancelInvoke();
            plan.GetComponent<Plane>().Fall();
            audio.StopCanhBao();
        }
        else
        {
            isCanhBao = false;
            alpha.GetComponent<Animator>().SetBool("Dange", false);
            audio.StopCanhBao();
        }
    }

    private void CanhBaoDoCaoTrong3S()
    {
        // The warning arms above 28, but the plane falls only above 30. A plane that stays between
        // 28 and 30 has its warning cleared after 3 s.
        if (plan.transform.position.y > 30f)
        {
            CancelInvoke();
            plan.GetComponent<Plane>().Fall();
            audio.StopCanhBao();
        }
        else
        {
            isCanhBao = false;
            docao.GetComponent<Animator>().SetBool("Dange", false);
            audio.StopCanhBao();
        }
    }

    public void ChangedMoney(int _money)
    {
        // Adds to the saved total rather than to the field, so saved 500 plus 720 stores 1220.
        money = PlayerPrefs.GetInt("Money") + _money;
        PlayerPrefs.SetInt("Money", money);
        PlayerPrefs.Save();
    }
}
