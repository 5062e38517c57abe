/*
 * Drives a 2D player. FixedUpdate sets horizontal velocity from input and flips the sprite by
 * negating x scale. Update applies jump impulses, up to maxJump between landings. Touching
 * "Platform" resets the jumps, and touching "Water" reloads the current scene. The Animator
 * parameters "Speed" and "Jump" follow this movement.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{
    public float speed = 5f;
    public float jumpForce = 10f;
    /// <summary>
    /// With 2, the player gets a double jump. Only touching a Platform refills it.
    /// </summary>
    public int maxJump = 2;
    private bool facingRight = true;

    private Rigidbody2D rb;
    private float horizontal;
    private int jumpCount;
    
    Vector3 scale;
    Animator playerAnimator;
    

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        playerAnimator = GetComponent<Animator>();
    }

    void Update()
    {
        // Jump keys are read in Update because GetKeyDown holds for one frame and could be missed
        // in FixedUpdate.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W))
        {
            if (jumpCount < maxJump)
            {
                // Önceki hız sıfırlanarak ani ve sabit bir zıplama sağlanır
                rb.linearVelocity = new Vector2(rb.linearVelocity.x, 0f);
                rb.AddForce(new Vector2(0f, jumpForce), ForceMode2D.Impulse);
                jumpCount++;

                playerAnimator.SetBool("Jump", true);
            }
        }
    }

    void FixedUpdate()
    {
        // For keys, GetAxisRaw gives -1, 0 or 1 with no smoothing, so velocity x at the default
        // speed is -5, 0 or 5.
        horizontal = Input.GetAxisRaw("Horizontal");
        rb.linearVelocity = new Vector2(horizontal * speed, rb.linearVelocity.y);

        playerAnimator.SetFloat("Speed", Mathf.Abs(horizontal));

        // Yön kontrolü
        if (horizontal > 0 && !facingRight)
        {
            Flip();
        }
        else if (horizontal < 0 && facingRight)
        {
            Flip();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Platform"))
        {
            // Any contact with a Platform, sideways included, restores all jumps.
            jumpCount = 0;
            playerAnimator.SetBool("Jump", false);
        }
        if (collision.gameObject.CompareTag("Water"))
        {
            // Reloading by name restarts the level from its scene state.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    void Flip()
    {
        // Called only when direction changes, so the scale is not negated again every step.
        facingRight = !facingRight;
        scale = transform.localScale; // Önceki scale değerimizi alıyoruz
        scale.x *= -1; // X bileşenini -1 ile çarpıyoruz ( Olduğu yönün tersine çeviriyoruz )
        transform.localScale = scale; // Karakterimizi değerini değiştirip yeni değerimiz ile çarpıyoruz
    }
}
