/*
 * Each target counts as hit once it tips 90° or more. After it has stayed down for over a second,
 * it is reset and its configured score and hp are passed to Game.
 */
using UnityEngine;

public class Target : MonoBehaviour
{
    private Rigidbody rb;
    private Vector3 originPosition;
    [SerializeField] private Game ball;
    [SerializeField] private int score, hp;
    private float fallTime;
    private bool fall;
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        originPosition = rb.transform.position;
        fallTime = 0;
    }
    void Update()
    {
        if(fall) Bonus();
        // Stays true every frame until Bonus resets the rotation, so fall and hit remain set while
        // the target lies down.
        if(Quaternion.Angle(Quaternion.identity, rb.transform.rotation) >= 90)
        {
            fall = true;
            ball.hit = true;
        }
    }
    void Bonus()
    {
        fallTime += Time.deltaTime;
        if(fallTime > 1)
        {
            Game.ResetPosition(rb, originPosition);
            ball.ModifyScore(score);
            ball.ModifyHp(hp);
            fall = false;
            fallTime = 0;
            ball.hit = false;
        }
    }
}
