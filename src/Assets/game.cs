/*
 * Runs one round of a ball-and-targets game. The player picks a mode first: in HP mode the round
 * ends when lives reach zero, and in Time mode it ends when a countdown runs out. Losing the ball
 * costs one HP, and it does so in both modes. Target objects report knocked-down targets through
 * ModifyScore and ModifyHp and set the shared hit flag. While hit is true, game over is held back
 * so the pending bonus can still land.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Game : MonoBehaviour
{
    private Rigidbody ball;
    private Vector3 originPosition;
    [HideInInspector] public bool hit;
    enum Mode { Time, Hp }
    private Mode mode;
    private int hp, score;
    private float time;
    [SerializeField] private TMP_Text hpText;
    [SerializeField] private TMP_Text scoreText;
    [SerializeField] private TMP_Text gameOverText;
    [SerializeField] private GameObject restartButton;
    [SerializeField] private GameObject timeModeButton;
    [SerializeField] private GameObject hpModeButton;
    [SerializeField] private GameObject hpLeapButton;
    [SerializeField] private GameObject timeLeapButton;
    [SerializeField] private GameObject restartLeapButton;
    /// <summary>
    /// Zeroes both velocities before moving the body, so no momentum from the fall carries into the
    /// restart. Target also calls this to stand itself back up.
    /// </summary>
    public static void ResetPosition(Rigidbody rb, Vector3 pos)
    {
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        rb.transform.rotation = Quaternion.identity;
        rb.transform.position = pos;
    }
    public void ModifyScore(int m)
    {
        score += m;
        UpdateScore();
    }
    /// <summary>
    /// In HP mode, m is added and the result is clamped to 0–10. In Time mode, m picks a time
    /// bonus: 2 adds 5 s, 1 adds 3 s, and any other non-negative value adds 0.5 s. Negative values,
    /// such as the -1 for a lost ball, add no time.
    /// </summary>
    public void ModifyHp(int m)
    {
        if(mode == Mode.Hp)
        {
            hp += m;
            if(hp < 0) hp = 0;
            if(hp > 10) hp = 10;
        }
        else if(mode == Mode.Time)
        {
            if(m == 2) time += 5;
            else if(m == 1) time += 3;
            else if(m >= 0) time += .5f;
        }
        UpdateHp();
    }
    private void Start()
    {
        ball = GetComponent<Rigidbody>();
        originPosition = ball.transform.position;
        hit = true;
        hp = 0; score = 0; time = 0;
        ball.gameObject.SetActive(false);
    }
    private void Update()
    {
        // Dropping below y = -1 counts as losing the ball, the same as touching a collider tagged
        // "out".
        if(ball.position.y < -1)
        {
            ResetPosition(ball, originPosition);
            ModifyHp(-1);
        }
        if(mode == Mode.Time && time > 0)
        {
            time -= Time.deltaTime;
            UpdateHp();
        }
        // While hit is true, a toppled target's bonus is still pending, so reaching zero does not
        // end the game yet.
        if((mode == Mode.Time && time <= 0) || (mode == Mode.Hp && hp <= 0))
        {
            if(!hit) GameOver();
        }
    }
    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "out")
        {
            ResetPosition(ball, originPosition);
            ModifyHp(-1);
        }
    }
    private void UpdateHp()
    {
        if(mode == Mode.Hp)
        {
            hpText.text = "HP: \n" + hp.ToString();
        }
        else if(mode == Mode.Time)
        {
            // This clamp also writes back to the field, because one frame's deltaTime can push
            // time below zero.
            if(time < 0) time = 0;
            hpText.text = "Time: \n" + time.ToString();
        }
    }
    private void UpdateScore()
    {
        scoreText.text = "Score: \n" + score.ToString();
    }
    private void GameOver()
    {
        gameOverText.text = "Game Over\nScore: " + score.ToString();
        restartButton.SetActive(true);
        restartLeapButton.SetActive(true);
        ball.gameObject.SetActive(false);
    }
    public void Restart()
    {
        gameOverText.text = "";
        restartButton.SetActive(false);
        SceneManager.LoadScene("SampleScene");
    }
    public void end()
    {
        Application.Quit();
    }
    /// <summary>
    /// Each mode button resets the score and fills the resource, either 5 HP or 30 s. It then
    /// clears hit so game over can trigger and hides all four start buttons.
    /// </summary>
    public void HpMode()
    {
        ball.gameObject.SetActive(true);
        mode = Mode.Hp;
        hp = 5; score = 0;
        UpdateScore(); UpdateHp();
        hit = false;
        hpModeButton.SetActive(false);
        timeModeButton.SetActive(false);
        hpLeapButton.SetActive(false);
        timeLeapButton.SetActive(false);
        ball.gameObject.SetActive(true);
    }
    public void TimeMode()
    {
        ball.gameObject.SetActive(true);
        mode = Mode.Time;
        time = 30; score = 0;
        UpdateScore(); UpdateHp();
        hit = false;
        hpModeButton.SetActive(false);
        timeModeButton.SetActive(false);
        hpLeapButton.SetActive(false);
        timeLeapButton.SetActive(false);
        ball.gameObject.SetActive(true);
    }
}
