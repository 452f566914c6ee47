/*
 * Runs the bus selection screen. Stepping forward or back changes busIndex, places the two buses
 * not in view at busPoint2 and busPoint3, unfreezes physics and presses the move control. A
 * trigger collider tagged for "Player" then freezes them and re-enables clicks. Owned buses are
 * saved in PlayerPrefs as a string of index digits under "Unlocked Buses", and cash is saved as an
 * int under "Cash". Buying appends a digit and subtracts the price. The lock state of the bus in
 * view decides whether Select or Purchase is shown. SelectBus stores busIndex on GameManager and
 * fades to "Level Selection". ViewAd grants 500 cash through whichever rewarded network is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class MoveBus : MonoBehaviour {


    public Button handBrake, move;
    public Rigidbody rb1, rb2, rb3;
    public GameObject busPoint2, busPoint3;
    /// <summary>
    /// True from the start of a move until OnTriggerEnter sees a Player collider; while true,
    /// MoveBus2 and MoveBackBus return without doing anything.
    /// </summary>
    bool canNotClick;

    /// <summary>
    /// Index of the bus in view, kept in 0..2 because MoveBus2 wraps 3 to 0 and MoveBackBus wraps
    /// -1 to 2. It is matched as a digit against unlockedBuses.
    /// </summary>
    public int busIndex;
    /// <summary>
    /// Owned bus indices as characters, for example "012" after buying both buses. Ownership is a
    /// substring test on busIndex.ToString(), which is one character for 0..2.
    /// </summary>
    public string unlockedBuses;

    public Animator lockPopAnimator;
    public Animator blackStripAnimator;

    public Sprite price2000, price3000;
    public Image PriceStrip;

    public Animator selectBtnAnimator, purchaseBtnAnimator;

    public Text cashText;

    /// <summary>
    /// Set after the first Heyzap incentivized Show from the listener and never reset here, so
    /// later "available" callbacks do not show again.
    /// </summary>
    bool heyzaponce;

 

    public Animator adsNotAvailable;
    private void Start()
    {

        // PlayerPrefs returns an empty string when the key was never saved, which the first-launch
        // check below relies on.
        unlockedBuses = PlayerPrefs.GetString("Unlocked Buses");

        int CashInt = PlayerPrefs.GetInt("Cash");
        Debug.Log(PlayerPrefs.GetInt("Cash"));
        cashText.text = CashInt.ToString();
        // Pads to at least four digits: 500 shows as "0500", while 12000 stays "12000".
        cashText.text = cashText.text.PadLeft(4, '0');

        //For First lestart
        if (unlockedBuses == string.Empty)
        {
            // Bus 0 is owned from the first launch, and saving "0" makes later reads non-empty.
            unlockedBuses = "0";
            PlayerPrefs.SetString("Unlocked Buses", "0");
        }


        // The screen opens with Select shown and Purchase hidden, matching bus 0, which is owned
        // after the check above.
        selectBtnAnimator.SetTrigger("Show Button");
        purchaseBtnAnimator.SetTrigger("Hide Button");

        // Removing the named banner first replaces any "defaultBanner" shown earlier, such as by
        // GambitADS.AdmobBanner, with one at the top left.
        admob.Admob.Instance().removeBanner("defaultBanner");
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");

    }
    /// <summary>
    /// Invoked four seconds after a move: engages the handbrake control and releases the move
    /// control.
    /// </summary>
    public void StopBus()
    {

        handBrake.GetComponent<RCC_UIController>().pressing = true;
        move.GetComponent<RCC_UIController>().pressing = false;


    }
    public void MoveBus2()
    {
        
        if (!canNotClick)
        {
            // Each case puts the rigidbody for the new index (rb1 for 0, rb2 for 1, rb3 for 2) at
            // busPoint2 and the next one at busPoint3, copying local position and rotation, while
            // the bus that was in view stays put. For example, from 0 a click makes busIndex 1, so
            // rb2 goes to busPoint2 and rb3 goes to busPoint3.
            busIndex++;
            canNotClick = true;
            SoundManager.instance.click.Play();
            if (busIndex == 1)
            {
                rb2.gameObject.transform.localPosition = busPoint2.transform.localPosition;
                rb3.gameObject.transform.localPosition = busPoint3.transform.localPosition;

                rb2.gameObject.transform.localRotation = busPoint2.transform.localRotation;
                rb3.gameObject.transform.localRotation = busPoint3.transform.localRotation;
            }
            else if (busIndex == 2)
            {
                rb3.gameObject.transform.localPosition = busPoint2.transform.localPosition;
                rb1.gameObject.transform.localPosition = busPoint3.transform.localPosition;

                rb3.gameObject.transform.localRotation = busPoint2.transform.localRotation;
                rb1.gameObject.transform.localRotation = busPoint3.transform.localRotation;
            }
            else if (busIndex == 3)
            {
                rb2.gameObject.transform.localPosition = busPoint3.transform.localPosition;
                rb1.gameObject.transform.localPosition = busPoint2.transform.localPosition;

                rb2.gameObject.transform.localRotation = busPoint3.transform.localRotation;
                rb1.gameObject.transform.localRotation = busPoint2.transform.localRotation;

                // Wraps after rb1 has been placed, so busIndex stays in 0..2.
                busIndex = 0;


            }
            // OnTriggerEnter disables the trigger when a bus arrives; this turns it back on four
            // seconds later in real time.
            StartCoroutine(EnableBox());

            handBrake.GetComponent<RCC_UIController>().pressing = false;
            move.GetComponent<RCC_UIController>().pressing = true;

            // Physics is unfrozen for all three buses so the pressed move control can drive them;
            // OnTriggerEnter freezes them again.
            rb1.isKinematic = false;
            rb2.isKinematic = false;
            rb3.isKinematic = false;
            // Dropping any pending StopBus leaves only this click's call, due four seconds from
            // now.
            CancelInvoke("StopBus");
            Invoke("StopBus", 4f);

            CheckBusStatus(busIndex);

        }
    }


    public void MoveBackBus()
    {

        if (!canNotClick)
        {
            // Mirrors MoveBus2 with the same placement rule. For example, from 0 a click gives -1,
            // so rb3 goes to busPoint2, rb2 goes to busPoint3, and the index wraps to 2.
            busIndex--;
            canNotClick = true;
            SoundManager.instance.click.Play();
            if (busIndex == 0)
            {
                rb1.gameObject.transform.localPosition = busPoint2.transform.localPosition;
                rb3.gameObject.transform.localPosition = busPoint3.transform.localPosition;

                rb1.gameObject.transform.localRotation = busPoint2.transform.localRotation;
                rb3.gameObject.transform.localRotation = busPoint3.transform.localRotation;
            }
            else if (busIndex == 1)
            {
                rb2.gameObject.transform.localPosition = busPoint2.transform.localPosition;
                rb1.gameObject.transform.localPosition = busPoint3.transform.localPosition;

                rb2.gameObject.transform.localRotation = busPoint2.transform.localRotation;
                rb1.gameObject.transform.localRotation = busPoint3.transform.localRotation;
            }
            else if (busIndex == -1)
            {
                rb3.gameObject.transform.localPosition = busPoint2.transform.localPosition;
                rb2.gameObject.transform.localPosition = busPoint3.transform.localPosition;

                rb3.gameObject.transform.localRotation = busPoint2.transform.localRotation;
                rb2.gameObject.transform.localRotation = busPoint3.transform.localRotation;

                busIndex = 2;
            }
            StartCoroutine(EnableBox());

            handBrake.GetComponent<RCC_UIController>().pressing = false;
            move.GetComponent<RCC_UIController>().pressing = true;

            rb1.isKinematic = false;
            rb2.isKinematic = false;
            rb3.isKinematic = false;

            CheckBusStatus(busIndex);
            CancelInvoke("StopBus");
            Invoke("StopBus", 4f);
        }
    }

    /// <summary>
    /// For an owned bus, hides the lock overlays and shows Select via CheckBtn(1). Otherwise shows
    /// the lock, sets the price sprite (2000 for index 1, 3000 for index 2) and shows Purchase via
    /// CheckBtn(2). Index 0 has no price case because it is owned from Start on.
    /// </summary>
    void CheckBusStatus(int busIndex)
    {
        if (unlockedBuses.Contains(busIndex.ToString()))
        {
            blackStripAnimator.SetBool("Pop Lock", false);
            blackStripAnimator.SetBool("Hide Lock", true);

            lockPopAnimator.SetBool("Pop Lock", false);
            lockPopAnimator.SetBool("Hide Lock", true);

            CheckBtn(1);

        }
        else
        {
            if(busIndex == 1){
                PriceStrip.sprite = price2000;
            }
            if(busIndex == 2)
            {
                PriceStrip.sprite = price3000;
            }


            blackStripAnimator.SetBool("Pop Lock", true);
            blackStripAnimator.SetBool("Hide Lock", false);

            lockPopAnimator.SetBool("Pop Lock", true);
            lockPopAnimator.SetBool("Hide Lock", false);

            CheckBtn(2);
        }
    }
    void OnTriggerEnter(Collider obj)
    {
        // A Player-tagged collider ends the move: the trigger is switched off until EnableBox, the
        // move control is released, the buses are frozen and clicks are allowed again.
        if (obj.tag == "Player")
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            move.GetComponent<RCC_UIController>().pressing = false;
            rb1.isKinematic = true;
            rb2.isKinematic = true;
            rb3.isKinematic = true;

            canNotClick = false;

        }
    }
    IEnumerator EnableBox()
    {
        // Real-time wait, so it is unaffected by Time.timeScale.
        yield return new WaitForSecondsRealtime(4f);
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    public void SelectBus()
    {
        GameManager.instance.selectedBus = busIndex;
        // Needs an active object named "Fade Outgoing" with an Animator in the scene; Find returns
        // null otherwise and GetComponent then throws.
        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");
        StartCoroutine(GotoHERE("Level Selection"));
        SoundManager.instance.click.Play();
    }

    public void PurchaseBus()
    {

        int CashInt = PlayerPrefs.GetInt("Cash");

        // Buys only the bus in view, and only if cash covers its price and it is not owned yet.
        // For example, with 2500 cash at index 1, cash becomes 500 (shown "0500") and "1" is
        // appended. Index 0, an owned bus or too little cash falls through to the error branch.
        if (busIndex == 1 && CashInt >= 2000 && !unlockedBuses.Contains("1"))
        {
            blackStripAnimator.SetBool("Pop Lock", false);
            blackStripAnimator.SetBool("Hide Lock", true);

            lockPopAnimator.SetBool("Pop Lock", false);
            lockPopAnimator.SetBool("Hide Lock", true);


            // The saved string and the in-memory copy are appended separately so both keep the
            // same digits.
            string newString = PlayerPrefs.GetString("Unlocked Buses");
            newString += "1";
            PlayerPrefs.SetString("Unlocked Buses", newString);
            unlockedBuses += "1";

            CashInt -= 2000;
            PlayerPrefs.SetInt("Cash",CashInt);
            cashText.text = CashInt.ToString();
            cashText.text = cashText.text.PadLeft(4, '0');
            CheckBtn(1);

        }
        else if (busIndex == 2 && CashInt >= 3000 && !unlockedBuses.Contains("2"))
        {
            blackStripAnimator.SetBool("Pop Lock", false);
            blackStripAnimator.SetBool("Hide Lock", true);

            lockPopAnimator.SetBool("Pop Lock", false);
            lockPopAnimator.SetBool("Hide Lock", true);

            string newString = PlayerPrefs.GetString("Unlocked Buses");
            newString += "2";
            PlayerPrefs.SetString("Unlocked Buses", newString);
            unlockedBuses += "2";

            CashInt -= 3000;
            PlayerPrefs.SetInt("Cash", CashInt);
            cashText.text = CashInt.ToString();
            cashText.text = cashText.text.PadLeft(4, '0');
            CheckBtn(1);
        }
        else
        {
            Debug.Log("Not Enough Cash");
            SoundManager.instance.error.Play();
            blackStripAnimator.SetTrigger("Not Enough Cash");


        }



    }

    IEnumerator GotoHERE(string sceneToLoad)
    {
        // The 0.8 s real-time delay lets the fade animation play before the scene switch.
        yield return new WaitForSecondsRealtime(.8f);
        SceneManager.LoadScene(sceneToLoad);
    }


    /// <summary>
    /// A value of 1 shows Select and 2 shows Purchase. The other button is hidden first and the
    /// chosen one appears 0.07 s later. Any other value does nothing.
    /// </summary>
    public void CheckBtn(int buttonID)
    {
        if(buttonID == 1)
        {
            purchaseBtnAnimator.SetBool("Hide Button", true);
            purchaseBtnAnimator.SetBool("Show Button", false);
            StartCoroutine(WaitAndShowSelectButton());

        }
        else if (buttonID == 2)
        {
            selectBtnAnimator.SetBool("Hide Button", true);
            selectBtnAnimator.SetBool("Show Button", false);
            StartCoroutine(WaitAndShowPurchaseButton());
        }
    }

    IEnumerator WaitAndShowSelectButton()
    {
        yield return new WaitForSecondsRealtime(.07f);
        selectBtnAnimator.SetBool("Show Button", true);
        selectBtnAnimator.SetBool("Hide Button", false);
    }
    IEnumerator WaitAndShowPurchaseButton()
    {
        yield return new WaitForSecondsRealtime(.07f);
        purchaseBtnAnimator.SetBool("Show Button", true);
        purchaseBtnAnimator.SetBool("Hide Button", false);
    }
    public void BackToMenu()
    {
        GameObject.Find("Fade Outgoing").GetComponent<Animator>().SetTrigger("Fade Outgoing");
        StartCoroutine(GotoHERE("Menu"));
        SoundManager.instance.click.Play();
    }

    public void ViewAd()
    {

        // Tries the Heyzap incentivized ad first, then Unity's "rewardedVideo" placement, then the
        // AdMob rewarded video. If none is ready, it plays the not-available animation with the
        // error sound.
        string myPlacementId = "rewardedVideo";

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhanler;

        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {

            // In the Heyzap branch, Show is not called directly. The listener shows the ad on an
            // "available" callback, at most once per heyzaponce, and adds cash on
            // "incentivized_result_complete".
            Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string state, string tag)
            {
                if (state.Equals("available"))
                {
                    if (!heyzaponce)
                    {
                        Heyzap.HZIncentivizedAd.Show();
                        heyzaponce = true;
                    }

                }
                if (state.Equals("fetch_failed"))
                {
                    adsNotAvailable.SetTrigger("Show Level Locked");
                    SoundManager.instance.error.Play();
                }

                if (state.Equals("incentivized_result_complete"))
                {

                    AddCash();
                    SoundManager.instance.cheers.Play();

                }
            };
            Heyzap.HZIncentivizedAd.SetDisplayListener(listener);



        }else if (Advertisement.IsReady(myPlacementId))
        {
            // The reward is decided in AdCallbackhanler from the ShowResult.
            Advertisement.Show(myPlacementId, options);
        }
        else if (admob.Admob.Instance().isRewardedVideoReady())
        {
            admob.Admob.Instance().showRewardedVideo();
            // Cash is added right after showRewardedVideo returns, with no completion callback
            // involved.
            AddCash();
            SoundManager.instance.cheers.Play();
        }
        else
        {
            adsNotAvailable.SetTrigger("Show Level Locked");
            SoundManager.instance.error.Play();

        }

        // A Heyzap incentivized fetch is requested on every call, whichever branch ran, which can
        // later raise the listener's "available" state.
        Heyzap.HZIncentivizedAd.Fetch();
    }
    private void AdCallbackhanler(ShowResult result)
    {
        // Finished adds 500 cash with cheers, Skipped gives nothing, and Failed shows the
        // not-available animation.
        switch (result)
        {
            case ShowResult.Finished:
                AddCash();
                SoundManager.instance.cheers.Play();
                break;


            case ShowResult.Skipped:
                break;


            case ShowResult.Failed:

                adsNotAvailable.SetTrigger("Show Level Locked");
                SoundManager.instance.error.Play();
                break;


        }
    }
    private void AddCash()
    {
        // Adds 500 to the saved cash and refreshes the label; for example, 1800 becomes 2300,
        // shown as "2300".
        int CashInt = PlayerPrefs.GetInt("Cash");
        CashInt += 500;
        PlayerPrefs.SetInt("Cash", CashInt);
        cashText.text = CashInt.ToString();
        cashText.text = cashText.text.PadLeft(4, '0');
    }
}
