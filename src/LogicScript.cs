/*
 * Keeps the run's score and a high score stored in PlayerPrefs under "Highscore", and writes both
 * to their labels. Other scripts find this object by the "Logic" tag and call addScore, gameOver
 * and restartGame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UIElements;

public class LogicScript : MonoBehaviour
{
    public int playerScore;
    private int playerHighscore;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI highscoreText;
    public GameObject gameOverScreen;

    void Start()
    {
        playerHighscore = PlayerPrefs.GetInt("Highscore", 0);
        UpdateHighscoreText();
    }

    [ContextMenu("Increase Score")]
    public void addScore(int scoreToAdd)
    {
        playerScore = playerScore + scoreToAdd;
        scoreText.text = playerScore.ToString();

        // The stored value changes only when the run beats it. With a high score of 7, reaching 8
        // saves 8, while scores up to 7 leave it alone.
        if (playerScore > playerHighscore)
        {
            playerHighscore = playerScore;
            PlayerPrefs.SetInt("Highscore", playerHighscore);
            UpdateHighscoreText();
        }
    }

    private void UpdateHighscoreText()
    {
        if (highscoreText != null)
        {
            highscoreText.text = "Highscore: " + playerHighscore.ToString();
        }
    }

    public void restartGame()
    {
        // Reloading the active scene by its own name recreates its objects, which starts a fresh
        // run.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void gameOver()
    {
        gameOverScreen.SetActive(true);
    }
}
