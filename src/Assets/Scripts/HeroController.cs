/*
 * Drives the player each frame: horizontal input becomes rigidbody velocity, the sprite flips to
 * face the movement, the hero wraps between x -2.2 and 2.2, and the score follows the highest
 * height reached. Time stays frozen from Start until StartGame sets timeScale to 1. Falling far
 * below the score ends the game and freezes time again, while higher scores speed up time and
 * movement. The high score is stored in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class HeroController : MonoBehaviour
{
    public float SpeedMove = 425f;
    private Rigidbody2D HeroRb;
    private float HorizontalMovement;
    public AudioSource GameOverSound;
    private float Score;
    public Button gameoverbutton, StartButton;
    public GameObject ExitButton;
    public bool IsGameActive;
    private string highScoreKey = "HighScore";
    private int highScore = 0;
    [SerializeField] private TextMeshProUGUI ScoreText;
    [SerializeField] private TextMeshProUGUI HighScoreText;
    // Start is called before the first frame update
    void Start()
    {
        highScore = PlayerPrefs.GetInt(highScoreKey, highScore);
        GameOverSound = GetComponent<AudioSource>();
        HeroRb = GetComponent<Rigidbody2D>();
        Time.timeScale = 0f;
        IsGameActive = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ExitButton.SetActive(true);
        }
        if(IsGameActive)
        {
            HorizontalMovement = Input.GetAxis("Horizontal");
            // Dividing by 60 scales the speed down, so full input at 425 gives about 7.08 units
            // per second. Vertical velocity is kept, so jumps and falls are untouched.
            HeroRb.velocity = new Vector2(HorizontalMovement*SpeedMove/60, HeroRb.velocity.y);
            Vector2 Scale = transform.localScale;
            Vector2 HeroPosition = transform.localPosition;
            if(HorizontalMovement > 0)
            {
                Scale.x = -0.2f;
            }
            if(HorizontalMovement < 0)
            {
                Scale.x = 0.2f;
            }
            transform.localScale = Scale;
            // Leaving one side puts the hero at the opposite edge. Only the x of the local
            // position changes.
            if(transform.position.x < -2.2)
            {
                HeroPosition.x = 2.2f;
            }
            else if(transform.position.x > 2.2)
            {
                HeroPosition.x = -2.2f;
            }
            transform.localPosition = HeroPosition;
            // Score rises only once the hero is more than one unit above it, and then it jumps to
            // the exact height.
            if(transform.position.y-1 > Score)
            {
                Score = transform.position.y;
                if(Score > highScore)
                {
                    var roundedScore = Mathf.FloorToInt(Score);

                    PlayerPrefs.SetInt(highScoreKey, roundedScore);
                    PlayerPrefs.Save();
                    HighScoreText.text = roundedScore.ToString();
                }
            }
            // The game ends when the hero drops more than 10 units below the best height.
            // Otherwise each nested tier above 50, 100, 150 and 200 overrides the speeds set
            // before it.
            if(transform.position.y+10 < Score)
            {
                IsGameActive = false;
                gameoverbutton.gameObject.SetActive(true);
                GameOverSound.Play();
                Time.timeScale = 0f;
            }
            else if(Score>50)
            {
                Time.timeScale = 1.1f;
                SpeedMove = 450f;
                if(Score>100)
                {
                    Time.timeScale = 1.2f;
                    SpeedMove = 500f;
                    if(Score>150)
                    {
                        Time.timeScale = 1.3f;
                        SpeedMove = 600f;
                        if(Score>200)
                        {
                            Time.timeScale = 1.5f;
                        }
                    }
                }
            }
        }
        ScoreText.text = Mathf.Round(Score).ToString();
    }
    public void RestartGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    } 
    public void StartGame()
    {
        StartButton.gameObject.SetActive(false);
        Time.timeScale = 1f;
    }
    public void ExitGame()
    {
        Application.Quit();
    }
}
