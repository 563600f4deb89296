/*
 * Drives a pickup: when the player touches it during a run, it applies its typeOfPowerUp effect to
 * GameManager and destroys itself. Carrots drift toward the player while the magnet is on and the
 * player is in range, and other pickups bob up and down around their spawn height.
 */
using System;
using UnityEngine;

public class PowerUpScript : MonoBehaviour
{
    public string typeOfPowerUp;
    private Transform player;
    private GameManager gameManager;



    /// <summary>
    /// Baseline height for the bob, captured in Awake.
    /// </summary>
    private float startPosition;
    private float timeToChangeDirection = 1.0f;
    private float currentTimeToChangeDirection;
    private int state;

    void Awake()
    {
        this.player = GameObject.FindGameObjectWithTag("Player").transform;
        this.gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        this.startPosition = transform.position.y;
        this.currentTimeToChangeDirection = this.timeToChangeDirection;
        // Random.Range(0, 1) on ints always returns 0, and currentTimeToChangeDirection starts at
        // the full interval, so the first Float call flips state to 1 and the pickup sinks first.
        this.state = UnityEngine.Random.Range(0, 1);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Any tag match destroys the pickup, even when typeOfPowerUp is a string not listed below;
        // outside INGAME the pickup is left in place.
        if (other.tag == "Player" && gameManager.GetCurrentState() == GameStates.INGAME)
        {
            switch (typeOfPowerUp)
            {
                case "Magnet":
                    this.gameManager.musicManager.PlaySound(Sounds.MAGNET);
                    this.gameManager.magnet = true;
                    this.gameManager.magnetCount++;
                    // Resetting the elapsed time restarts the magnet's timer when one is already
                    // running.
                    this.gameManager.currentMagnetTime = 0f;
                    break;
                case "Invincibility":
                    this.gameManager.musicManager.PlaySound(Sounds.INVI);
                    this.gameManager.invincibility = true;
                    this.gameManager.blinks = false;
                    this.gameManager.invincibilityCount++;
                    this.gameManager.Blink(true);
                    this.gameManager.currentInvincibilityTime = 0;
                    break;
                case "Carrot":
                    this.gameManager.musicManager.PlaySound(Sounds.PICKUP);
                    this.gameManager.currentCarrots++;
                    break;
                case "MilkShake":
                    this.gameManager.musicManager.PlaySound(Sounds.GULP);
                    this.gameManager.milkShakeCount++;
                    // A milkshake extends the current chocolate time by milkShakeDuration instead
                    // of resetting it.
                    this.gameManager.currentChocolate += this.gameManager.milkShakeDuration;
                    break;
            }
            GameObject.Destroy(this.gameObject);
        }
    }

    void Update()
    {
        if (typeOfPowerUp == "Carrot")
        {
            if (gameManager.magnet)
            {
                // Pulls the carrot toward the player at magnetSpeed units per second once it is
                // within magnetDistance.
                if (Vector3.Distance(transform.position, player.position) < gameManager.magnetDistance)
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.position, Time.deltaTime * gameManager.magnetSpeed);
                }
            }
        }
        else
        {
            Float();
        }
    }

    private void Float()
    {
        // Every second the target swaps between one unit above and one unit below startPosition,
        // and the pickup moves at 2 units per second; the frame that swaps skips movement.
        this.currentTimeToChangeDirection += Time.deltaTime;

        if (this.currentTimeToChangeDirection > this.timeToChangeDirection)
        {
            this.currentTimeToChangeDirection = 0;
            this.state++;

            if (this.state > 1)
            {
                this.state = 0;
            }
        }
        else
        {
            float targetHeight = 0.0f;
            switch (this.state)
            {
                case 0:
                    targetHeight = this.startPosition + 1f;
                    break;
                case 1:
                    targetHeight = this.startPosition - 1f;
                    break;
            }
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, targetHeight, transform.position.z), Time.deltaTime * 2.0f);
        }
    }
}
