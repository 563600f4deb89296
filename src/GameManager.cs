/*
 * Runs a single play session as a state machine (START, INGAME, GAMEOVER, RESULTS) and keeps the
 * player's lasting counters in PlayerPrefs. Start finds scene objects by name and tag, loads saved
 * totals and ability levels, then derives durations and prices from those levels. Each frame,
 * Update retunes the spawners by distance, drains the chocolate meter and times the magnet and
 * invincibility effects. On GAMEOVER it banks the run's carrots, saves, and moves to RESULTS.
 * Other scripts change state through StartGame and GameOver, and grant or spend items through the
 * Consume methods, which refuse any change that would leave a total below zero.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public int totalCarrots;
	public int totalShields;
	public int totalDoubleCarrots;
	public int totalChocolateBarBonus;
	public int currentBonbons;
	public int bonbonCount;
	public int totalBonbonDonated;

	public int priceOfMagnetUpgrade;
	public int priceOfInvicibilityUpgrade;
	public int priceOfChocolateBarUpgrade;
	public int priceOfMilkShakeUpgrade;
	public int priceOfMagnetUpgradeBase;
	public int priceOfInvicibilityUpgradeBase;
	public int priceOfChocolateBarUpgradeBase;
	public int priceOfMilkShakeUpgradeBase;

	public float bestDistance;
	public int soundStatus;

	public Sprite dayBackground;
	public Sprite afternoonBackground;

	// abilities levels
	public int invincibilityLevel;
	public int milkShakeLevel;
	public int magnetLevel;
	public int chocolateBarLevel;

	// abilities values
	public float invincibilityDuration;
	public int milkShakeDuration;
	public float magnetDuration;
	public float chocolateDuration;

	// current values
	public int currentCarrots;
	public float currentChocolate;
	public float currentDistance;
	public int magnetCount;
	public int invincibilityCount;
	public int milkShakeCount;
	public bool shield;
	public int shieldCount;
	public bool doubleCarrots;
	public bool chocolateBarBonus;
	public bool magnet;
	public float currentMagnetTime;
	public float magnetSpeed = 8f;
	public float magnetDistance = 8f;
	public bool invincibility;
	public float currentInvincibilityTime;
	public bool blinks;
	private bool blinking;
	private float timeToBlink = 0.1f;
	private float currentTimeToBlink;
	public Transform player;
	protected Vector3 playerStartPosition;
	public float deathPosition;
	SpriteRenderer shieldAnimation;
	SpriteRenderer magnetAnimation;
	SpriteRenderer invicibilityAnimation;
	GameObject chocolateBar;
	GameObject magnetBar;
	GameObject invincibilityBar;

	public GameStates currentState;
	public string premio;
	public int currentShopTab;

	public MusicManager musicManager;

	// button size
	public Vector2 buttonSize;

	// spawners
	GameObject[] bombSpawner;
	GameObject[] enemySpawner;
	GameObject[] missilSpawner;
	GameObject[] chocolateSpawner;

	public GPGSyrelor gpg;
	public bool giftizMission;
	
	// Use this for initialization
	private void Start () {
		playerStartPosition = player.position;
		// Each lookup below needs an object with exactly this name or tag in the scene. A missing
		// named object fails here when GetComponent is called on null.
		gpg = GameObject.Find("GPG").GetComponent<GPGSyrelor>();
		shieldAnimation = GameObject.Find("shield").GetComponent<SpriteRenderer>();
		magnetAnimation = GameObject.Find("magnet").GetComponent<SpriteRenderer>();
		invicibilityAnimation = GameObject.Find("invincibility").GetComponent<SpriteRenderer>();
		chocolateBar = GameObject.Find ("ChocolateBar");
		magnetBar = GameObject.Find ("MagnetBar");
		invincibilityBar = GameObject.Find ("InvincibilityBar");
		bombSpawner = GameObject.FindGameObjectsWithTag ("BombSpawner");
		enemySpawner = GameObject.FindGameObjectsWithTag ("EnemySpawner");
		chocolateSpawner = GameObject.FindGameObjectsWithTag ("ChocolateSpawner");
        missilSpawner = GameObject.FindGameObjectsWithTag("MissilSpawner");

		musicManager = GameObject.Find("MusicManager").GetComponent<MusicManager>();
		// The order matters: the levels must be loaded before UpdateDurations and UpdatePrices,
		// because both multiply by them.
		LoadGame();
		LoadAbilities();
		UpdateDurations();
		UpdatePrices();

		// Per-run counters start at zero and are kept separate from the loaded totals.
		currentCarrots = 0;
		shieldCount = 0;

		currentState = GameStates.START;

		// cache ads
		blinks = true;
		AdBuddizBinding.SetAndroidPublisherKey("YOUR_ADBUDDIZ_PUBLISHER_KEY");
		AdBuddizBinding.RewardedVideo.Fetch();
		AdBuddizBinding.CacheAds();
		giftizMission = false;

	}

	public void UpdateDurations(){
		// At level 1 this gives 30 chocolate, 3.5 invincibility, 2 magnet and 3 milkshake; at
		// level 3 it gives 50, 5.5, 4 and 9. The meter is also refilled to the new maximum.
		chocolateDuration = (chocolateBarLevel * 10) + 20;
		currentChocolate = chocolateDuration;
		invincibilityDuration = invincibilityLevel + 2.5f;
		magnetDuration = (magnetLevel + 1);
		milkShakeDuration = milkShakeLevel * 3;
	}

	/// <summary>
	/// Called every frame, so these spawner settings are rewritten constantly. Below distance 250,
	/// the bomb, enemy and chocolate ranges keep whatever values they already had. At exactly 250
	/// or 500 neither range branch matches, so the ranges stay as they were for that frame.
	/// </summary>
	private void UpdateDifficulty(){
		if(currentDistance < 100){
			foreach(GameObject go in bombSpawner){
				go.GetComponent<SpawnerScript>().on = false;
			}
		} else {
			foreach(GameObject go in bombSpawner){
				go.GetComponent<SpawnerScript>().on = true;
			}
		}

        if (currentDistance < 250)
        {
            foreach (GameObject go in missilSpawner)
            {
                go.GetComponent<SpawnerScript>().on = false;
            }
        }
		else if(currentDistance > 250 && currentDistance < 500){
			foreach(GameObject go in bombSpawner){
				go.GetComponent<SpawnerScript>().spawnMin = 10;
				go.GetComponent<SpawnerScript>().spawnMax = 15;
			}
			foreach(GameObject go in enemySpawner){
				go.GetComponent<SpawnerScript>().spawnMin = 6;
				go.GetComponent<SpawnerScript>().spawnMax = 10;
			}
			foreach(GameObject go in chocolateSpawner){
				go.GetComponent<SpawnerScript>().spawnMin = 5;
				go.GetComponent<SpawnerScript>().spawnMax = 10;
			}
			foreach(GameObject go in missilSpawner){
                go.GetComponent<SpawnerScript>().on = true;
				go.GetComponent<SpawnerScript>().spawnMin = 10;
				go.GetComponent<SpawnerScript>().spawnMax = 15;
			}
		} 
		else if(currentDistance > 500){
			foreach(GameObject go in bombSpawner){
				go.GetComponent<SpawnerScript>().spawnMin = 5;
				go.GetComponent<SpawnerScript>().spawnMax = 10;
			}
			foreach(GameObject go in enemySpawner){
				go.GetComponent<SpawnerScript>().spawnMin = 4;
				go.GetComponent<SpawnerScript>().spawnMax = 8;
			}
			foreach(GameObject go in chocolateSpawner){
				go.GetComponent<SpawnerScript>().spawnMin = 8;
				go.GetComponent<SpawnerScript>().spawnMax = 12;
			}
			foreach(GameObject go in missilSpawner){
                go.GetComponent<SpawnerScript>().on = true;
				go.GetComponent<SpawnerScript>().spawnMin = 6;
				go.GetComponent<SpawnerScript>().spawnMax = 14;
			}
		}
	}

	/// <summary>
	/// Called once per game over with the run's counters, so each threshold is checked against a
	/// single run, not a lifetime total.
	/// </summary>
	private void CheckAchievements(){
		if(currentCarrots >= 100){
			gpg.ReportAchievement(gpg.AchCarrotHunter);
		}

		if(currentDistance >= 1000){
			gpg.ReportAchievement(gpg.AchRunner);
		}

		if(magnetCount >= 15){
			gpg.ReportAchievement(gpg.AchMagneto);
		}

		if(invincibilityCount >= 10){
			gpg.ReportAchievement(gpg.AchSuperBunny);
		}

		if(milkShakeCount >= 50){
			gpg.ReportAchievement(gpg.AchChocoholic);
		}
	}

	/// <summary>
	/// Price is base times current level; for example, base 100 costs 100 at level 1 and 200 at
	/// level 2. Update calls this every frame, so a level change shows up without an explicit
	/// refresh.
	/// </summary>
	private void UpdatePrices(){
		priceOfChocolateBarUpgrade = priceOfChocolateBarUpgradeBase * chocolateBarLevel;
		priceOfInvicibilityUpgrade = priceOfInvicibilityUpgradeBase * invincibilityLevel;
		priceOfMagnetUpgrade = priceOfMagnetUpgradeBase * magnetLevel;
		priceOfMilkShakeUpgrade = priceOfMilkShakeUpgradeBase * milkShakeLevel;
	}

	// Update is called once per frame
	private void Update () {
		UpdateDifficulty();
		UpdatePrices();
		// These sprites follow their flags in every state, not only INGAME.
		shieldAnimation.enabled = shield;
		invicibilityAnimation.enabled = invincibility && !blinks;
		magnetAnimation.enabled = magnet;
		switch (currentState)
		{
		    case GameStates.START:
				break;
			case GameStates.INGAME:
				// giftizMission is reset only in Start, so this fires at most once per scene load.
				if(currentDistance > 150 && !giftizMission){
					GiftizBinding.missionComplete();
					giftizMission = true;
				}
				// The death check uses the previous frame's values, before this frame's drain and
				// clamp.
				if(currentChocolate < 0 || player.transform.position.y < deathPosition){
					GameOver();
				}
				// Clamp so added chocolate can never exceed the current level's maximum.
				if(currentChocolate > chocolateDuration){
					currentChocolate = chocolateDuration;
				}
				currentChocolate -= (1 * Time.deltaTime);
				// Distance grows 5 per second, so the 1000 achievement takes 200 seconds. At level
				// 1, a full 30-second meter with no refills covers 150.
				currentDistance += (5 * Time.deltaTime);
				 
				// Bar width is chocolate / 8, so a full level-1 meter of 30 draws at 3.75.
				chocolateBar.transform.localScale = new Vector3(currentChocolate / 8, 1f, 1);

				// Both effect bars are collapsed each frame and widened below only while their
				// effect is active.
				magnetBar.transform.localScale = new Vector3(0, 0.2f, 1);
				invincibilityBar.transform.localScale = new Vector3(0, 0.2f, 1);

				if(magnet){
					// The bar shrinks with the remaining seconds. The timer goes back to 0 on
					// expiry so the next activation starts full.
					magnetBar.transform.localScale = new Vector3(magnetDuration - currentMagnetTime, 0.2f, 1);
					currentMagnetTime += Time.deltaTime;
					if(currentMagnetTime > magnetDuration){
						currentMagnetTime = 0;
						magnet = false;
					}
				}
				
				if(invincibility){
					invincibilityBar.transform.localScale = new Vector3(invincibilityDuration - currentInvincibilityTime, 0.2f, 1);
					// Every 0.1 s the renderer is set to the current blinking value and then the
					// value is flipped, so the player alternates between hidden and shown.
					if(blinks){
						currentTimeToBlink += Time.deltaTime;
						if(currentTimeToBlink > timeToBlink){
							currentTimeToBlink = 0;
							Blink(blinking);
							if(blinking){
								blinking = false;
							} else {
								blinking = true;
							}
						}
					}
					currentInvincibilityTime += Time.deltaTime;
					if(currentInvincibilityTime > invincibilityDuration){
						// Forces the player visible, since the last toggle may have left the
						// renderer off. blinks is restored only when no shield is active.
						Blink(true);
						if(!shield){
							blinks = true;
						}
						currentInvincibilityTime = 0;
						invincibility = false;
					}
				}
				break;
			case GameStates.GAMEOVER:
				// This branch runs for one frame only, because it switches to RESULTS before the
				// next Update.
				if(currentDistance > bestDistance){
					bestDistance = currentDistance;
				}
				musicManager.Stop();
				musicManager.PlaySound(Sounds.WIN);
				chocolateBar.transform.localScale = new Vector3(0, 0, 1f);
				magnetBar.transform.localScale = new Vector3(0, 0, 1);
				invincibilityBar.transform.localScale = new Vector3(0, 0, 1);
				// With double carrots the banked amount is doubled. The on-screen sum text is
				// written only in this case.
				if(doubleCarrots){
					GameObject.Find("currentCarrots").GetComponent<TextMesh>().text = currentCarrots + " x 2 = " + currentCarrots*2;
					totalCarrots += (currentCarrots * 2);
				} else {
					totalCarrots += (currentCarrots);
				}
				// Persists only totalCarrots and bestDistance; other totals are saved by their own
				// Consume methods.
				SaveRun();

				currentState = GameStates.RESULTS;
				gpg.SubmitDistanceLeaderBoard((long)currentDistance);
				CheckAchievements();
				gpg.loginStatus.ADSCount++;
				if(gpg.loginStatus.ADSCount > 0){
					gpg.loginStatus.ADSCount = 0;
					// Next(1, 100) returns 1 to 99. Values 21 to 99 (79 of them) show the
					// interstitial ad, and 1 to 20 show the rewarded video.
					System.Random rnd = new System.Random();
					long r = rnd.Next(1, 100);
					Debug.Log(r);
					if(r > 20){
						ShowAd();
					} else {
						ShowAdVideo();
					}
				}
				break;
			case GameStates.RESULTS:
				// do nothing
				break;
		}
	}

	public void ShowAd(){
		AdBuddizBinding.ShowAd();
	}

	public void ShowAdVideo(){
		AdBuddizBinding.RewardedVideo.Show();
	}

	public void StartGame(){
		currentState = GameStates.INGAME;
	}

	public void GameOver(){
		currentState = GameStates.GAMEOVER;
	}


	/// <summary>
	/// Each key falls back to a default when never saved; sound defaults to on (1) and everything
	/// else to 0.
	/// </summary>
	public void LoadGame(){
		totalCarrots = PlayerPrefs.GetInt("totalCarrots", 0);
		totalShields = PlayerPrefs.GetInt("totalShields", 0);
		totalDoubleCarrots = PlayerPrefs.GetInt("totalDoubleCarrots", 0);
		totalChocolateBarBonus = PlayerPrefs.GetInt("totalChocolateBarBonus", 0);
		currentBonbons = PlayerPrefs.GetInt("currentBonbons", 0);
		soundStatus = PlayerPrefs.GetInt("soundStatus", 1);
		bonbonCount = PlayerPrefs.GetInt("bonbonCount", 0);
		totalBonbonDonated = PlayerPrefs.GetInt("totalBonbonDonated", 0);
		bestDistance = PlayerPrefs.GetFloat("bestDistance", 0);
	}

	public void SaveRun(){
		PlayerPrefs.SetInt("totalCarrots", totalCarrots);
		PlayerPrefs.SetFloat("bestDistance", bestDistance);
	}

	/// <summary>
	/// Levels default to 1, so first-launch durations and prices are not zero.
	/// </summary>
	public void LoadAbilities(){
		invincibilityLevel = PlayerPrefs.GetInt("invincibilityLevel", 1);
		milkShakeLevel = PlayerPrefs.GetInt("milkShakeLevel", 1);
		magnetLevel = PlayerPrefs.GetInt("magnetLevel", 1);
		chocolateBarLevel = PlayerPrefs.GetInt("chocolateBarLevel", 1);
	}

	public void SaveAbilities(){
		PlayerPrefs.SetInt("invincibilityLevel", invincibilityLevel);
		PlayerPrefs.SetInt("milkShakeLevel", milkShakeLevel);
		PlayerPrefs.SetInt("magnetLevel", magnetLevel);
		PlayerPrefs.SetInt("chocolateBarLevel", chocolateBarLevel);
	}

	/// <summary>
	/// A negative number spends and a positive one grants. For example, with 2 shields,
	/// ConsumeShield(-3) gives -1, returns false and changes nothing. On success the new total is
	/// written at once. The five methods below follow the same rule for their own counters.
	/// </summary>
	public bool ConsumeShield(int number){
		if(totalShields + number >= 0){
			totalShields += number;
			PlayerPrefs.SetInt("totalShields", totalShields);
			return true;
		} else {
			return false;
		}
	}

	public bool ConsumeDoubleCarrots(int number){
		if(totalDoubleCarrots + number >= 0){
			totalDoubleCarrots += number;
			PlayerPrefs.SetInt("totalDoubleCarrots", totalDoubleCarrots);
			return true;
		} else {
			return false;
		}
	}

	public bool ConsumeChocolateBarBonus(int number){
		if(totalChocolateBarBonus + number >= 0){
			totalChocolateBarBonus += number;
			PlayerPrefs.SetInt("totalChocolateBarBonus", totalChocolateBarBonus);
			return true;
		} else {
			return false;
		}
	}

	public bool ConsumeCarrots(int number){
		if(totalCarrots+ number >= 0){
			totalCarrots += number;
			PlayerPrefs.SetInt("totalCarrots", totalCarrots);
			return true;
		} else {
			return false;
		}
	}

	public bool ConsumeBonbon(int number){
		if(currentBonbons + number >= 0){
			currentBonbons += number;
			PlayerPrefs.SetInt("currentBonbons", currentBonbons);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Only raises the donated total; it does not take anything from currentBonbons.
	/// </summary>
	public bool DonateBonbon(int number){
		if(totalBonbonDonated + number >= 0){
			totalBonbonDonated += number;
			PlayerPrefs.SetInt("totalBonbonDonated", totalBonbonDonated);
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Any value other than 0 switches to 0, and 0 switches to 1. The result is saved immediately.
	/// </summary>
	public void ChangeSoundStatus(){
		if(soundStatus == 0){
			soundStatus = 1;
		} else {
			soundStatus = 0;
		}
		PlayerPrefs.SetInt("soundStatus", soundStatus);
	}

	public bool SoundEnabled(){
		if(soundStatus == 1)
			return true;
		return false;
	}

	/// <summary>
	/// Looks up the player's SpriteRenderer on every call, so it follows whatever renderer the
	/// player has at that moment.
	/// </summary>
	public void Blink(bool show){
		player.GetComponent<SpriteRenderer>().enabled = show;
	}


	public GameStates GetCurrentState(){
		return currentState;
	}

	/// <summary>
	/// True when any ability is at exactly 4; a level above 4 does not count.
	/// </summary>
	public bool HaveFourUpgrades(){
		if(invincibilityLevel == 4 || milkShakeLevel == 4 || magnetLevel == 4 || chocolateBarLevel == 4){
			return true;
		} else {
			return false;
		}
	}
}
