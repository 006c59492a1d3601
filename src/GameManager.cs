/*
 * Runs a round of eight contestants, the player and seven EnemyController opponents. It shows the
 * menu until StartGame is called, either from the UI or automatically after Replay reloads the
 * scene with a PlayAgain preference. A timer coroutine removes the contestant in the last counted
 * ranking slot after 60 s and then every 20 s. Sort re-ranks the scores on every ScoreAdded call,
 * refreshes the leaderboard texts and moves the crown to the leader. Update places edge arrows for
 * off-screen enemies, and GameOver freezes all controllers and stages the end panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameManager : MonoBehaviour
{
    private Camera mainCamera;

    public GameObject gameplayPanel;
    public GameObject gameoverPanel;
    public GameObject mainPanel;
    public GameObject pausePanel;
    public GameObject homeButton;
    public GameObject replayButton;
    public Transform[] enemyTransforms;
    public Material playerMaterial;

    public PlayerController player;
    public EnemyController enemy1;
    public EnemyController enemy2;
    public EnemyController enemy3;
    public EnemyController enemy4;
    public EnemyController enemy5;
    public EnemyController enemy6;
    public EnemyController enemy7;

    public carSpawn sp;
    public carSpawn1 sp1;
    public carSpawn2 sp2;
    public carSpawn[] humanSpawns;

    public Text[] scoreText;
    public Text[] finalScoreTexts;
    public Text timerText;
    public Text statusText;
    public Text finalScoreText;
    public Text eliminatedText;
    public InputField inputField;

    bool isGameOver;
    bool isGameStarted;
    int noOfPlayer;
    int timer;

    public int[] scoreList;
    public string[] namesList;
    public string[] enemyNames;

    private WaitForSeconds wait = new WaitForSeconds(1f);
    string spaceString = " ";
    string hyphenString = " - ";
    /// <summary>
    /// Set in Start. EnemyController.ScoreAdded reaches this object through it, so no enemy can
    /// score before this Start runs.
    /// </summary>
    public static GameManager instance;

    GameObject currentCrown;
    public RectTransform[] dirImages;
    /// <summary>
    /// These z angles point an arrow image that faces right at rest: right is 0, up is 90, left is
    /// 180 and down is 270.
    /// </summary>
    Vector3 upRotation = new Vector3(0f, 0f, 90f);
    Vector3 downRotation = new Vector3(0f, 0f, 270f);
    Vector3 leftRotation = new Vector3(0f, 0f, 180f);
    Vector3 rightRotation = new Vector3(0f, 0f, 0f);

    void Start()
    {
        instance = this;
        // Pause sets the time scale to 0, and Unity keeps that value across a scene reload, so it
        // is restored here.
        Time.timeScale = 1f;
        isGameOver = false;
        isGameStarted = false;
        mainCamera = Camera.main;
        inputField.text = PlayerPrefs.GetString("PlayerName", "Guest123");
        // Replay writes this flag just before reloading. Clearing it here means only that one load
        // skips the menu.
        if (PlayerPrefs.GetInt("PlayAgain", 0) == 1)
        {
            PlayerPrefs.SetInt("PlayAgain", 0);
            StartGame();
        }
    }

    /// <summary>
    /// Names are the only link between namesList entries and contestants, so Sort, SetCrown and
    /// TimerCoroutine all match on these texts. With duplicate names, the first matching branch
    /// always wins. enemyNames must hold at least seven entries.
    /// </summary>
    void AssignName()
    {
        player.nameText.text = inputField.text;
        enemy1.nameText.text = enemyNames[0];
        enemy2.nameText.text = enemyNames[1];
        enemy3.nameText.text = enemyNames[2];
        enemy4.nameText.text = enemyNames[3];
        enemy5.nameText.text = enemyNames[4];
        enemy6.nameText.text = enemyNames[5];
        enemy7.nameText.text = enemyNames[6];
    }

    /// <summary>
    /// An emptied field is refilled with the saved name, which is an empty string if none was ever
    /// saved. Any other text is saved as the new name.
    /// </summary>
    public void ChangePlayerName()
    {
        if (inputField.text == string.Empty)
        {
            inputField.text = PlayerPrefs.GetString("PlayerName");
        }
        else
        {
            PlayerPrefs.SetString("PlayerName", inputField.text);
        }

    }

    public void ChangePlayerColor(Image img)
    {
        playerMaterial.color = img.color;
    }

    public void StartGame()
    {
        player.enabled = true;
        enemy1.enabled = true;
        enemy2.enabled = true;
        enemy3.enabled = true;
        enemy4.enabled = true;
        enemy5.enabled = true;
        enemy6.enabled = true;
        enemy7.enabled = true;
        gameplayPanel.SetActive(true);
        mainPanel.SetActive(false);
        isGameStarted = true;
        // Counts the contestants still in play, starting with the player and seven enemies.
        // TimerCoroutine lowers it and uses it as an index into namesList.
        noOfPlayer = 8;
        AssignName();
        Monotization.LoadAds();
        // The first ranking runs 0.2 s after starting, and after that on every ScoreAdded call.
        Invoke("Sort", 0.2f);
        StartCoroutine(TimerCoroutine(60));
    }

    /// <summary>
    /// Shows each second of the countdown, then eliminates whoever holds sorted slot noOfPlayer
    /// after the decrement. In the first round 8 becomes 7, so namesList[7], the last place, goes.
    /// In the next round namesList[6] goes, and so on. The field timer keeps the round length,
    /// while the loop counts a local variable of the same name.
    /// </summary>
    IEnumerator TimerCoroutine(int time)
    {
        this.timer = time;
        for (int timer = time; timer > 0; timer--)
        {
            timerText.text = timer.ToString();
            yield return wait;
        }
        noOfPlayer--;
        // If the player is in the eliminated slot, the game ends with the player ranked noOfPlayer
        // + 1. For example, slot 7 means eighth place.
        if (namesList[noOfPlayer] == player.nameText.text)
        {
            player.enabled = false;
            eliminatedText.text = player.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            GameOver(noOfPlayer + 1);
        }
        else if (namesList[noOfPlayer] == enemy1.nameText.text)
        {
            enemy1.enabled = false;
            enemy1.gameObject.SetActive(false);
            eliminatedText.text = enemy1.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            // dirImages indexes 0 to 6 belong to enemy1 to enemy7, the same order Update uses with
            // enemyTransforms.
            dirImages[0].gameObject.SetActive(false);
        }
        else if (namesList[noOfPlayer] == enemy2.nameText.text)
        {
            enemy2.enabled = false;
            enemy2.gameObject.SetActive(false);
            eliminatedText.text = enemy2.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            dirImages[1].gameObject.SetActive(false);
        }
        else if (namesList[noOfPlayer] == enemy3.nameText.text)
        {
            enemy3.enabled = false;
            enemy3.gameObject.SetActive(false);
            eliminatedText.text = enemy3.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            dirImages[2].gameObject.SetActive(false);
        }
        else if (namesList[noOfPlayer] == enemy4.nameText.text)
        {
            enemy4.enabled = false;
            enemy4.gameObject.SetActive(false);
            eliminatedText.text = enemy4.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            dirImages[3].gameObject.SetActive(false);
        }
        else if (namesList[noOfPlayer] == enemy5.nameText.text)
        {
            enemy5.enabled = false;
            enemy5.gameObject.SetActive(false);
            eliminatedText.text = enemy5.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            dirImages[4].gameObject.SetActive(false);
        }
        else if (namesList[noOfPlayer] == enemy6.nameText.text)
        {
            enemy6.enabled = false;
            enemy6.gameObject.SetActive(false);
            eliminatedText.text = enemy6.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            dirImages[5].gameObject.SetActive(false);
        }
        else if (namesList[noOfPlayer] == enemy7.nameText.text)
        {
            enemy7.enabled = false;
            enemy7.gameObject.SetActive(false);
            eliminatedText.text = enemy7.nameText.text + " Eliminated";
            eliminatedText.gameObject.SetActive(true);
            dirImages[6].gameObject.SetActive(false);
        }
        // When only one contestant remains, the game ends as a win. If the player was just
        // eliminated, GameOver already ran, and its guard makes this second call return at once.
        if (noOfPlayer == 1)
        {
            GameOver(1);
        }
        // Two one-second waits keep the elimination message on screen for about 2 s before the
        // next round starts.
        yield return wait;
        yield return wait;
        eliminatedText.gameObject.SetActive(false);
        if (!isGameOver)
        {
            // Rounds after the first last 20 s. Once the game is over, no new round starts.
            StartCoroutine(TimerCoroutine(20));
        }
    }

    public void ScoreAdded()
    {
        Sort();
    }

    /// <summary>
    /// Fills two parallel arrays with scores and names, with index 0 for the player and 1 to 7 for
    /// the enemies in order. It sorts them together in descending score order, writes the
    /// leaderboard and then updates the crown. scoreList and namesList must each hold at least
    /// eight entries.
    /// </summary>
    void Sort()
    {
        scoreList[0] = player.score;
        scoreList[1] = enemy1.score;
        scoreList[2] = enemy2.score;
        scoreList[3] = enemy3.score;
        scoreList[4] = enemy4.score;
        scoreList[5] = enemy5.score;
        scoreList[6] = enemy6.score;
        scoreList[7] = enemy7.score;
        namesList[0] = player.nameText.text;
        namesList[1] = enemy1.nameText.text;
        namesList[2] = enemy2.nameText.text;
        namesList[3] = enemy3.nameText.text;
        namesList[4] = enemy4.nameText.text;
        namesList[5] = enemy5.nameText.text;
        namesList[6] = enemy6.nameText.text;
        namesList[7] = enemy7.nameText.text;
        // Selection sort: for each slot i, the highest remaining score is swapped into place, and
        // the name moves with it. Strict > keeps the first of equal scores found. For example, [3,
        // 5, 5] becomes [5, 3, 5] and then [5, 5, 3].
        for (int i = 0; i < scoreList.Length - 1; i++)
        {
            int maxIdx = i;
            for (int j = i + 1; j < scoreList.Length; j++)
            {
                if (scoreList[j] > scoreList[maxIdx])
                    maxIdx = j;
            }
            int temp = scoreList[maxIdx];
            scoreList[maxIdx] = scoreList[i];
            scoreList[i] = temp;
            string temp1 = namesList[maxIdx];
            namesList[maxIdx] = namesList[i];
            namesList[i] = temp1;
        }
        for (int i = 0; i < scoreText.Length; i++)
        {
            scoreText[i].color = Color.black;
        }
        // vis becomes true when the player is in the top three. In that case the row after the top
        // three gets the fourth-ranked entry and the loop stops. Otherwise that row shows the
        // player's real rank in white; for example, a player in sixth reads "6 - name score" in
        // scoreText[3].
        bool vis = false;
        for (int i = 0; i < scoreList.Length; i++)
        {
            if (i < 3)
            {
                scoreText[i].text = (i + 1) + hyphenString + namesList[i] + "  " + scoreList[i];
                if (namesList[i] == player.nameText.text)
                {
                    scoreText[i].color = Color.white;
                    vis = true;
                }
            }
            else if (vis == false)
            {
                if (namesList[i] == player.nameText.text)
                {
                    scoreText[3].text = (i + 1) + hyphenString + namesList[i] + spaceString + scoreList[i];
                    scoreText[3].color = Color.white;
                    break;
                }
            }
            else
            {
                scoreText[i].text = (i + 1) + hyphenString + namesList[i] + "  " + scoreList[i];
                break;
            }
        }
        SetCrown();
    }

    /// <summary>
    /// Hides the previously crowned object, then shows the crown of whoever now holds slot 0,
    /// matched by name.
    /// </summary>
    void SetCrown()
    {
        if (currentCrown != null)
        {
            currentCrown.SetActive(false);
        }
        if (namesList[0] == player.nameText.text)
        {
            player.crown.SetActive(true);
            currentCrown = player.crown;
        }
        else if (namesList[0] == enemy1.nameText.text)
        {
            enemy1.crown.SetActive(true);
            currentCrown = enemy1.crown;
        }
        else if (namesList[0] == enemy2.nameText.text)
        {
            enemy2.crown.SetActive(true);
            currentCrown = enemy2.crown;
        }
        else if (namesList[0] == enemy3.nameText.text)
        {
            enemy3.crown.SetActive(true);
            currentCrown = enemy3.crown;
        }
        else if (namesList[0] == enemy4.nameText.text)
        {
            enemy4.crown.SetActive(true);
            currentCrown = enemy4.crown;
        }
        else if (namesList[0] == enemy5.nameText.text)
        {
            enemy5.crown.SetActive(true);
            currentCrown = enemy5.crown;
        }
        else if (namesList[0] == enemy6.nameText.text)
        {
            enemy6.crown.SetActive(true);
            currentCrown = enemy6.crown;
        }
        else if (namesList[0] == enemy7.nameText.text)
        {
            enemy7.crown.SetActive(true);
            currentCrown = enemy7.crown;
        }
    }

    /// <summary>
    /// Arrows are positioned only for enemies still active. enemyTransforms needs at least as many
    /// entries as dirImages.
    /// </summary>
    void Update()
    {
        if (isGameStarted)
        {
            for (int i = 0; i < dirImages.Length; i++)
            {
                if (enemyTransforms[i].gameObject.activeInHierarchy)
                {
                    SetDirectionImages(dirImages[i], enemyTransforms[i]);
                }
            }
        }
    }

    /// <summary>
    /// Viewport coordinates run from 0 to 1 across the visible screen. An enemy inside that range
    /// hides its arrow. Otherwise x is checked before y, so an enemy off a corner points sideways.
    /// Clamping to 0.02–0.98 pins the arrow just inside the edge. For example, viewport (1.3, 0.5)
    /// gives rotation 0 and x clamped to 0.98 before it is converted to pixels.
    /// </summary>
    void SetDirectionImages(RectTransform targetImage, Transform targetTransform)
    {
        Vector3 screenPos = mainCamera.WorldToViewportPoint(targetTransform.position);

        if (screenPos.x > 0f && screenPos.x < 1f && screenPos.y > 0f && screenPos.y < 1f)
        {
            targetImage.gameObject.SetActive(false);
        }
        else
        {
            targetImage.gameObject.SetActive(true);
            if (screenPos.x > 1f)
                targetImage.eulerAngles = rightRotation;
            else if (screenPos.x < 0f)
                targetImage.eulerAngles = leftRotation;
            else if (screenPos.y > 1f)
                targetImage.eulerAngles = upRotation;
            else if (screenPos.y < 0f)
                targetImage.eulerAngles = downRotation;
            screenPos.x = Mathf.Clamp(screenPos.x, 0.02f, 0.98f);
            screenPos.y = Mathf.Clamp(screenPos.y, 0.02f, 0.98f);
            Vector3 pos = mainCamera.ViewportToScreenPoint(screenPos);
            targetImage.position = pos;
        }
    }

    /// <summary>
    /// The isGameOver guard makes only the first call count. The final table is copied from the
    /// last Sort, with the player's row in black, and a pos of 1 shows "Winner".
    /// </summary>
    void GameOver(int pos)
    {
        if (isGameOver)
        {
            return;
        }
        isGameOver = true;
        player.enabled = false;
        enemy1.enabled = false;
        enemy2.enabled = false;
        enemy3.enabled = false;
        enemy4.enabled = false;
        enemy5.enabled = false;
        enemy6.enabled = false;
        enemy7.enabled = false;
        for (int i = 0; i < scoreList.Length; i++)
        {
            finalScoreTexts[i].text = (i + 1) + hyphenString + namesList[i] + "  " + scoreList[i];
            if (namesList[i] == player.nameText.text)
            {
                finalScoreTexts[i].color = Color.black;
            }
        }
        if (pos == 1)
        {
            statusText.text = "Winner";
        }
        else
        {
            statusText.text = "Gameover";
        }
        StartCoroutine(GameOverCoroutine());
    }

    /// <summary>
    /// Each stage waits 2 s of scaled time: the gameplay panel hides, then the game-over panel
    /// appears, then the ad call runs, and then the home and replay buttons appear.
    /// </summary>
    IEnumerator GameOverCoroutine()
    {
        gameplayPanel.SetActive(false);
        yield return new WaitForSeconds(2f);
        gameoverPanel.SetActive(true);
        yield return new WaitForSeconds(2f);
        Monotization.ShowAds();
        yield return new WaitForSeconds(2f);
        homeButton.SetActive(true);
        replayButton.SetActive(true);
    }

    /// <summary>
    /// A time scale of 0 also holds WaitForSeconds coroutines and Invoke calls, such as the round
    /// timer and the eyes' re-enable, until Resume sets it back to 1.
    /// </summary>
    public void Pause()
    {
        Time.timeScale = 0f;
        pausePanel.SetActive(true);
        gameplayPanel.SetActive(false);
        Monotization.ShowAds();
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
        gameplayPanel.SetActive(true);
        Monotization.LoadAds();
    }

    /// <summary>
    /// Reloading without the PlayAgain flag brings back the menu. Replay sets the flag so that
    /// Start goes straight into StartGame.
    /// </summary>
    public void Home()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Replay()
    {
        PlayerPrefs.SetInt("PlayAgain", 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
