/*
 * Loads the achievement table from a tab-separated text asset and twelve progress counters from
 * PlayerPrefs, then turns each counter into a percentage saved under the achievement id plus "P".
 * Rows are tied to counters only by index range, with the same ranges in UpdatePercent and
 * SyncData. LoadData runs from Start and fills the lists that the getters return, so scripts that
 * read them need it to have run first. UpdateData saves the counters and recomputes the
 * percentages, and SyncData pushes the counters themselves to GPSManager.
 */
using System.Collections;
using UnityEngine;

public class AchivermentManager : Singleton<AchivermentManager>
{
    /// <summary>
    /// Each line holds four tab-separated columns: content, gold reward, id and target count.
    /// </summary>
    [SerializeField] public TextAsset data;
    public ArrayList listContent = new ArrayList();
    public ArrayList goldMake = new ArrayList();
    public ArrayList idsAchivement = new ArrayList();
    /// <summary>
    /// Target count per row, kept as text and parsed as the divisor in UpdatePercent.
    /// </summary>
    public ArrayList checkNum = new ArrayList();


    /// <summary>
    /// The counters are static, shared by every instance; UpdateData writes them back to
    /// PlayerPrefs.
    /// </summary>
    public static int levelPassCampaignMode = 0;
    public static int levelBossEasyDefeat = 0;
    public static int levelBossMediumDefeat = 0;
    public static int levelBossHardDefeat = 0;
    public static int timesVictoryCampaign = 0;
    public static int timesPlayEndless = 0;
    public static int timesPlayPVP = 0;
    public static int timesKillboss = 0;
    public static int maxWavePassEndless = 0;
    public static int timesPassWaveCampaign = 0;
    public static int coutChickenKill = 0;
    public static int coutBossKill = 0;

    // Use this for initialization
    void Start()
    {
        LoadData();
    }

    private void Test()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void LoadData()
    {
        // The saved Level is one above the levels passed, so the default 1 means none passed;
        // UpdateData adds the 1 back.
        levelPassCampaignMode = PlayerPrefs.GetInt("Level", 1) - 1;
        levelBossEasyDefeat = PlayerPrefs.GetInt("levelBossEasyDefeat", 0);
        levelBossMediumDefeat = PlayerPrefs.GetInt("levelBossMediumDefeat", 0);
        levelBossHardDefeat = PlayerPrefs.GetInt("levelBossHardDefeat", 0);
        timesVictoryCampaign = PlayerPrefs.GetInt("timesVictoryCampaign", 0);
        timesPlayEndless = PlayerPrefs.GetInt("timesPlayEndless", 0);
        timesPlayPVP = PlayerPrefs.GetInt("timesPlayPVP", 0);
        timesKillboss = PlayerPrefs.GetInt("timesKillboss", 0);
        maxWavePassEndless = PlayerPrefs.GetInt("maxWavePassEndless", 0);
        timesPassWaveCampaign = PlayerPrefs.GetInt("timesPassWaveCampaign", 0);
        coutChickenKill = PlayerPrefs.GetInt("coutChickenKill", 0);
        coutBossKill = PlayerPrefs.GetInt("coutBossKill", 0);
        string tableText = data.text;
        // Every line needs at least four tab-separated columns, so the asset must not end with an
        // empty line; otherwise the column indexing throws.
        string[] lines = tableText.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] columns = lines[i].Split('\t');
            listContent.Add(columns[0]);
            goldMake.Add(columns[1]);
            idsAchivement.Add(columns[2]);
            checkNum.Add(columns[3]);
        }

        UpdatePercent();

    }

    /// <summary>
    /// The getters hand out the live lists, not copies, so changes made by a caller reach this
    /// manager.
    /// </summary>
    public ArrayList GetContent()
    {
        return listContent;
    }

    public ArrayList GetGoldSuccess()
    {
        return goldMake;
    }
    public ArrayList GetIds()
    {
        return idsAchivement;
    }


    /// <summary>
    /// Saves the static counters and then recomputes every percentage, so UI built afterwards sees
    /// the new values.
    /// </summary>
    public void UpdateData()
    {
        PlayerPrefs.SetInt("Level", levelPassCampaignMode + 1);
        PlayerPrefs.SetInt("levelBossEasyDefeat", levelBossEasyDefeat);
        PlayerPrefs.SetInt("levelBossMediumDefeat", levelBossMediumDefeat);
        PlayerPrefs.SetInt("levelBossHardDefeat", levelBossHardDefeat);
        PlayerPrefs.SetInt("timesVictoryCampaign", timesVictoryCampaign);
        PlayerPrefs.SetInt("timesPlayEndless", timesPlayEndless);
        PlayerPrefs.SetInt("timesPlayPVP", timesPlayPVP);
        PlayerPrefs.SetInt("timesKillboss", timesKillboss);
        PlayerPrefs.SetInt("maxWavePassEndless", maxWavePassEndless);
        PlayerPrefs.SetInt("timesPassWaveCampaign", timesPassWaveCampaign);
        PlayerPrefs.SetInt("coutChickenKill", coutChickenKill);
        PlayerPrefs.SetInt("coutBossKill", coutBossKill);
        UpdatePercent();
    }

    /// <summary>
    /// Writes a percentage for rows 0 to 51 as counter times 100 divided by the row's target, in
    /// integer math and with no cap. For example, 7 levels passed with a target of 20 gives 35, and
    /// 30 with 20 gives 150. A target of 0 throws, and fewer than 52 rows makes the indexing throw.
    /// </summary>
    public void UpdatePercent()
    {
        for (int i = 0; i < 52; i++)
        {
            // Index ranges: 0-5 levels passed, 6-9 easy, 10-12 medium and 13-14 hard boss levels,
            // 15-19 campaign wins, 20-24 endless plays, 25-29 PVP plays, 30-34 boss kills, 35-37
            // best endless wave, 38-42 campaign waves, 43-47 chicken kills, 48-51 boss kill count.
            if (i <= 5)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", levelPassCampaignMode * 100/ int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 9)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", levelBossEasyDefeat* 100/ int.Parse(checkNum[i].ToString()));
            }

            else if (i <= 12)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", levelBossMediumDefeat* 100/ int.Parse(checkNum[i].ToString()));
            }

            else if (i <= 14)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", levelBossHardDefeat* 100/ int.Parse(checkNum[i].ToString()));
            }

            else if (i <= 19)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", timesVictoryCampaign* 100/ int.Parse(checkNum[i].ToString()));
            }

            else if (i <= 24)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", timesPlayEndless* 100/ int.Parse(checkNum[i].ToString()));
            }

            else if (i <= 29)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", timesPlayPVP* 100/ int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 34)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", timesKillboss* 100/ int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 37)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", maxWavePassEndless* 100/ int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 42)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", timesPassWaveCampaign* 100/ int.Parse(checkNum[i].ToString()));
            }
            else if (i <= 47)
            {
                // These rows skip the times 100, so the value is kills divided by the target; 500
                // kills with a target of 10 gives 50.
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", coutChickenKill/ int.Parse(checkNum[i].ToString()));
            }

            else if (i <= 51)
            {
                PlayerPrefs.SetInt(idsAchivement[i].ToString()+"P", coutBossKill* 100/ int.Parse(checkNum[i].ToString()));
            }
        }
    }

    /// <summary>
    /// Sends the raw counter for each row over all loaded rows, using the same ranges; rows past 51
    /// send nothing, and chicken kills go in hundreds, so 250 gives 2.
    /// </summary>
    public void SyncData()
    {
        for (int i = 0; i < idsAchivement.Count; i++)
        {
            if (i <= 5)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelPassCampaignMode);
            }
            else if (i <= 9)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelBossEasyDefeat);
            }

            else if (i <= 12)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelBossMediumDefeat);
            }

            else if (i <= 14)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), levelBossHardDefeat);
            }

            else if (i <= 19)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesVictoryCampaign);
            }

            else if (i <= 24)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesPlayEndless);
            }

            else if (i <= 29)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesPlayPVP);
            }
            else if (i <= 34)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesKillboss);
            }
            else if (i <= 37)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), maxWavePassEndless);
            }
            else if (i <= 42)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), timesPassWaveCampaign);
            }
            else if (i <= 47)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), coutChickenKill/100);
            }

            else if (i <= 51)
            {
                SingletonGame<GPSManager>.Instance.PutAchivement(idsAchivement[i].ToString(), coutBossKill);
            }
        }
    }


}
