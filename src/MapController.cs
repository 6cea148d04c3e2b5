/*
 * Drives the mission map screen. Awake registers the static instance, gives a first run a current
 * level of 1 in PlayerPrefs and collects every Level in the scene. Start sets the title language
 * and, through SetCurrentLevel, marks passed, current and selected levels. Each Update rewrites
 * the mission table from the selected level and pays a pending reward once, and StartLevel records
 * the chosen level and hands its ID to LoadScreenManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapController : MonoBehaviour
{
    public static MapController mapController;

    public Text MissionID;
    public Text MissionName;
    public Text MissionDescription;
    public Text MissionReward;
    public Text MissionMapTitle;

    public Level[] levels;

    public int SelectLevelID;

    public AudioClip click;
    private AudioSource Audio;

    private void Awake()
    {
        mapController = this;

        // GetInt returns 0 for a missing key, so this branch runs only until FirstMapStart has
        // been saved as 1.
        if (PlayerPrefs.GetInt("FirstMapStart") == 0)
        {
            PlayerPrefs.SetInt("CurrentLevelID", 1);
            PlayerPrefs.SetInt("FirstMapStart", 1);
        }
        Audio = GetComponent<AudioSource>();
        levels = FindObjectsOfType<Level>();
    }

    public void SetCurrentLevel()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].ID == PlayerPrefs.GetInt("CurrentLevelID"))
            {
                levels[i].isCurrent = true;
                // When the map opens, the current level's details fill the table and it starts
                // selected; SelectMission may then choose another, and Update keeps the table on it.
                SetMissionTable(levels[i].ID, levels[i].Name, levels[i].Description, levels[i].Reward);
                SelectLevelID = levels[i].ID;
                levels[i].isSelected = true;

                levels[i].ChangeImage();
            }
            else
            {
                levels[i].isCurrent = false;
                levels[i].isSelected = false;

                // Levels with a lower ID than the saved current one are marked passed; the others
                // keep whatever isPass they already had.
                if (levels[i].ID < PlayerPrefs.GetInt("CurrentLevelID"))
                {
                    levels[i].isPass = true;
                }

                levels[i].ChangeImage();
            }
        }
    }
    private void Start()
    {
        if (GameController.gameController.Rus)
        {
            MissionMapTitle.text = "Карта миссий";
        }
        else
        {
            MissionMapTitle.text = "Mission Map";
        }
        SetCurrentLevel();
    }

    /// <summary>
    /// Returns the reward of the level whose ID matches GameController.CurrentLevel, or 0 when no
    /// level matches.
    /// </summary>
    public int GetReward()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].ID == GameController.CurrentLevel)
            {
                return levels[i].Reward;
            }
        }
        return 0;
    }
    private void Update()
    {
        SetLevel();
        if (GameController.ISGetReward)
        {
            // The flag is cleared right after paying, so the reward for one finished level is
            // added to TotalMoney once.
            PlayerPrefs.SetInt("TotalMoney", PlayerPrefs.GetInt("TotalMoney") + GetReward());
            GameController.ISGetReward = false;
        }
    }

    public void SetLevel()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].isSelected)
            {
                SetMissionTable(levels[i].ID, levels[i].Name, levels[i].Description, levels[i].Reward);
            }
        }
    }

    public void SetSelectedMission(int _ID)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].ID == _ID)
            {
                levels[i].isSelected = true;
                SelectLevelID = levels[i].ID;
            }           
            else
            {
                levels[i].isSelected = false;
            }
        }
    }

    /// <summary>
    /// Any level whose ID matches SelectLevelID starts, current or not, and the ID itself becomes
    /// the build index LoadScreenManager loads, so ID 3 loads scene 3.
    /// </summary>
    public void StartLevel()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            if (levels[i].ID == SelectLevelID && levels[i].isCurrent)
            {
                PlayerPrefs.SetString("Mission11", "Mercy");
                GameController.CurrentLevel = SelectLevelID;
                LoadScreenManager.LoadScene(SelectLevelID);
            }
            else if (levels[i].ID == SelectLevelID)
            {
                PlayerPrefs.SetString("Mission11", "Mercy");
                GameController.CurrentLevel = SelectLevelID;
                LoadScreenManager.LoadScene(SelectLevelID);
            }

        }
    }

    /// <summary>
    /// Builds the mission table in the chosen language; for ID 3 with a reward of 150 in English,
    /// it shows 'Mission 3' and 'Reward: 150'.
    /// </summary>
    private void SetMissionTable(int _missionID, string _missionName, string _missionDescription, int _missionReward)
    {
        if (GameController.gameController.Rus)
        {
            MissionID.text = "Миссия " + _missionID;
        }
        else
        {
            MissionID.text = "Mission " + _missionID;
        }
        MissionName.text = _missionName;
        if (GameController.gameController.Rus)
        {
            MissionReward.text = "Награда: " + _missionReward;
        }
        else
        {
            MissionReward.text = "Reward: " + _missionReward;
        }
        MissionDescription.text = _missionDescription;
    }
}
