/*
 * Instantiates a random prefab from obj at the spawner's position during a run, repeating at
 * random intervals between spawnMin and spawnMax seconds; a firstDelay of 0 makes the first wait
 * random too.
 */
using System;
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
    public GameObject[] obj;
    public float spawnMin = 1f;
    public float spawnMax = 2f;
    public float firstDelay;
    private GameManager gameManager;
    public bool on;

    void Start()
    {
        on = true;
        this.gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (this.firstDelay == 0)
        {
            Invoke("Spawn", UnityEngine.Random.Range(this.spawnMin, this.spawnMax));
        }
        else
        {
            Invoke("Spawn", this.firstDelay);
        }
    }

    void Spawn()
    {
        if (gameManager.GetCurrentState() == GameStates.INGAME)
        {
            if (on)
            {
                UnityEngine.Object.Instantiate(obj[UnityEngine.Random.Range(0, obj.Length)], transform.position, Quaternion.identity);
            }
        }
        // The call is rescheduled in every state, so the timer keeps running while paused and
        // spawning resumes on return to INGAME.
        Invoke("Spawn", UnityEngine.Random.Range(this.spawnMin, this.spawnMax));
    }
}
