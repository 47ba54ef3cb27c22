/*
 * Draws the title screen and in-game labels from shared GlobalParam state each frame, switching on
 * GlobalParam.nowStep. During play it also drives the combo: a frame in which destroyCount changed
 * raises conboCount and restarts a countdown that shrinks as the combo grows. Every fifth combo
 * awards money and possibly game time, with popups that ShowBunas hides after ShowTime seconds.
 * Start must cache the labels and the combo label's original font size and color, which ComboHide
 * restores once the combo ends.
 */
using UnityEngine;

public class GUIController : MonoBehaviour
{
    public int bunasScore = 500;
    public GameObject scoreLabel;
    public GameObject timeLabel;
    public GameObject distanceLabel;
    public GameObject player;
    public GameObject comboObj;
    public GameObject comboText;
    public GameObject AddGoldText;
    public GameObject AddTimeText;
    public GameObject bunasText;
    public GameObject haveGoldObj;
    public GameObject TitleGoldObj;
    public GameObject TitleBestScoreObj;
    public GameObject missileTarget;
    public GameObject soundController;
    public GameObject bunasObj;

    /// <summary>
    /// Last destroyCount seen by CheckCombo, so each change is counted once.
    /// </summary>
    int nowDestroy;

    /// <summary>
    /// Seconds left before the combo lapses; reset on every counted destroy.
    /// </summary>
    float conboAddTime;
    public float conboTime;
    int comboFontSize;

    /// <summary>
    /// Seconds each popup has been visible; set back to 0 when the popup is retriggered while still
    /// shown, so it stays up longer.
    /// </summary>
    float showGoldTime;
    float showTimeTime;
    public float ShowTime;

    Animation comboAnime;
    Animation comboNumAnime;

    public int comboAudio;

    Color defColor;

    UILabel timeText;
    UILabel distanceText;
    UILabel scoreText;
    UILabel comboNum;
    UILabel bunasNum;
    UILabel AddTimeNum;
    UILabel AddGoldNum;
    UILabel haveGoldText;

    float geinTime;

    // Use this for initialization
    void Start()
    {
        timeText = timeLabel.GetComponent<UILabel>();
        distanceText = distanceLabel.GetComponent<UILabel>();
        scoreText = scoreLabel.GetComponent<UILabel>();
        comboNum = comboText.GetComponent<UILabel>();
        bunasNum = bunasText.GetComponent<UILabel>();
        AddTimeNum = AddTimeText.GetComponent<UILabel>();
        AddGoldNum = AddGoldText.GetComponent<UILabel>();
        haveGoldText = haveGoldObj.GetComponent<UILabel>();
        comboAnime = comboObj.GetComponent<Animation>();
        comboNumAnime = comboNum.GetComponent<Animation>();
        // Saved so ComboHide can undo the growth and recoloring that ComboBunasCheck applies.
        comboFontSize = comboNum.fontSize;
        defColor = comboNum.color;

    }

    // Update is called once per frame
    void Update()
    {
        switch (GlobalParam.nowStep)
        {
            case GlobalParam.STEP.TITLE:
                //タイトル
                TitleGoldObj.GetComponent<UILabel>().text = GlobalParam.money.ToString();
                if (PlayerPrefs.HasKey("BestScore"))
                {
                    TitleBestScoreObj.GetComponent<UILabel>().text = PlayerPrefs.GetInt("BestScore").ToString();
                }
                else
                {
                    TitleBestScoreObj.GetComponent<UILabel>().text = "0";
                }
                break;
            case GlobalParam.STEP.GAME:
                //ゲームプレイ中
                TimeShow();
                DistanceShow();
                ScoreShow();
                // CheckCombo runs before the countdown below, so a destroy in this frame restarts
                // the timer before it can lapse.
                CheckCombo();
                ShowBunas();
                showGold();
                if (GlobalParam.conboCount > 0)
                {
                    conboAddTime -= Time.deltaTime;
                    ConboShow();

                    // Expiry clears the count at once but hides the combo display a second later,
                    // after the out animation.
                    if (conboAddTime <= 0)
                    {
                        GlobalParam.conboCount = 0;

                        comboAnime.Play("ComboOutAnimation");
                        Invoke("ComboHide", 1f);
                    }
                }
                if(!missileTarget.activeSelf && GlobalParam.missileMaxCount>0)
                {
                    missileTarget.SetActive(true);
                }
                
                break;
            // Runs on every frame spent in this step.
            case GlobalParam.STEP.GAMEEND:
                if(missileTarget.activeSelf)
                {
                    missileTarget.SetActive(false);
                }
                comboAnime.Play("ComboOutAnimation");
                Invoke("ComboHide", 1f);
                break;
        }
    }

    /// <summary>
    /// Only arguments 2 and 3 are formatted: whole seconds within the minute, then hundredths,
    /// both of the time rounded to the hundredth so that 12.995 carries to "13:00". A gameTime of
    /// 12.34 shows as "12:34".
    /// </summary>
    void TimeShow()
    {
        timeText.text = string.Format("{2:00}:{3:00}",
        Mathf.Floor(GlobalParam.gameTime / 3600),
       Mathf.Floor(GlobalParam.gameTime / 60),
       Mathf.Floor((GlobalParam.gameTime + 0.005f) % 60),
       Mathf.Floor((GlobalParam.gameTime + 0.005f) % 1 * 100)
        );
    }

    void DistanceShow()
    {
        int intDistance = (int)GlobalParam.distance;
        distanceText.text = intDistance.ToString() + "m";
    }

    void ScoreShow()
    {
        scoreText.text = GlobalParam.destroyCount.ToString();
    }

    private void CheckCombo()
    {
        // Only a change is tested, so any number of destroys within one frame adds a single combo
        // step.
        if (GlobalParam.destroyCount != nowDestroy)
        {
            nowDestroy = GlobalParam.destroyCount;
            GlobalParam.conboCount++;
            if (GlobalParam.maxComboCount < GlobalParam.conboCount)
            {
                GlobalParam.maxComboCount = GlobalParam.conboCount;
            }
            ComboBunasCheck();
            // The window shrinks by 0.1 s per combo, capped at 2 s; with conboTime 3, a combo of 4
            // gives 2.6 s and a combo of 25 gives 1 s.
            geinTime = GlobalParam.conboCount * 0.1f;
            if (geinTime > 2)
            {
                geinTime = 2;
            }
            conboAddTime = conboTime - geinTime;
        }
    }

    void ComboBunasCheck()
    {
        // Rewards fire only on multiples of 5, such as 5, 10 and 15.
        if (GlobalParam.conboCount % 5 == 0 && GlobalParam.conboCount != 0)
        {
            comboNumAnime.Play("ComboUpAnimation");
            soundController.SendMessage("SoundPlay", comboAudio);
            // The font grows 5 points per milestone until it passes 90. Each growth lowers the
            // green channel by 20 per five combos: at combo 5, green is (132 − 20)/255 and red and
            // blue stay fixed.
            if (comboNum.fontSize <= 90)
            {
                comboNum.fontSize += 5;
                comboNum.color = new Color(0xF4 / (float)0xff, (0x84 - GlobalParam.conboCount / 5 * 20) / (float)0xff, 0x3B / (float)0xff);
            }

            if (!AddGoldText.activeSelf)
            {
                AddGoldText.SetActive(true);
            }
            else
            {
                showGoldTime = 0;
            }
            // Money grows with the square of the combo: combo 10 gives 100 / 5 = 20.
            int addGold = GlobalParam.conboCount * GlobalParam.conboCount / 5;
            AddGoldNum.text = "+" + addGold.ToString() + " Money";
            GlobalParam.money += addGold;
            // Integer division truncates before conversion, so combo 5 gives 0 and no time, and
            // combo 15 gives 1.
            float addTime = GlobalParam.conboCount / 10;
            if (addTime >= 1)
            {
                if (addTime > 5)
                {
                    addTime = 5;
                }
                AddTimeNum.text = "+" + addTime.ToString() + " Time";
                GlobalParam.gameTime += addTime;
                // Added time never lifts the clock past 60 seconds.
                if (GlobalParam.gameTime > 60)
                {
                    GlobalParam.gameTime = 60;
                }
                if (!AddTimeText.activeSelf)
                {
                    AddTimeText.SetActive(true);
                }
                else
                {
                    showTimeTime = 0;
                }
            }
        }
    }


    /// <summary>
    /// Each popup's timer runs only while it is shown. When the timer passes ShowTime, the popup is
    /// hidden and its timer is cleared for the next reward.
    /// </summary>
    void ShowBunas()
    {
        if (AddGoldText.activeSelf)
        {
            showGoldTime += Time.deltaTime;
        }
        if (AddTimeText.activeSelf)
        {
            showTimeTime += Time.deltaTime;
        }

        if (showGoldTime > ShowTime)
        {
            AddGoldText.SetActive(false);
            showGoldTime = 0;
        }
        if (showTimeTime > ShowTime)
        {
            AddTimeText.SetActive(false);
            showTimeTime = 0;
        }
    }

    /// <summary>
    /// Adds a fixed bunasScore to GlobalParam.bunas and shows it for two seconds; a second call
    /// within that window re-sets the label and schedules another hide.
    /// </summary>
    void ShowTrejearBunas()
    {
        bunasObj.GetComponent<UILabel>().text = "+" + bunasScore.ToString() + " Bonus";

        if (!bunasObj.activeSelf)
        {
            bunasObj.SetActive(true);
        }

        GlobalParam.bunas += bunasScore;

        Invoke("HideBunas", 2f);
    }

    void HideBunas()
    {
        bunasObj.SetActive(false);
    }
    void ConboShow()
    {
        if (!comboObj.activeSelf)
        {
            comboObj.SetActive(true);
        }
        comboNum.text = GlobalParam.conboCount.ToString();
    }

    void showGold()
    {
        haveGoldText.text = GlobalParam.money.ToString();
    }

    /// <summary>
    /// Restores the size and color saved in Start, so the next combo starts at its default look.
    /// </summary>
    void ComboHide()
    {
        comboObj.SetActive(false);
        comboNum.fontSize = comboFontSize;
        comboNum.color = defColor;
    }
}
