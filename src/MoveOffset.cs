/*
 * Scrolls its object left by speed units per second, but only while the game state is INGAME.
 */
using UnityEngine;

public class MoveOffset : MonoBehaviour
{
    public float speed;
    private GameManager gameManager;

    void Awake()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        if (gameManager.GetCurrentState() == GameStates.INGAME)
        {
            transform.position -= new Vector3(speed,0,0) * Time.deltaTime;
        }
    }
}
