/*
 * Holds the castle's hit points, reacts to damage, drives the level music and ends the game after
 * the castle falls. Start takes HP from the healthControl component, hides the three damage
 * particle objects, passes itself and its collider radius to ObjectsInLevel, and picks the song.
 * setDamage maps the remaining fraction of HP onto a child stateControl index, the particle
 * objects and a heart-icon pulse, which Update animates. Once HP reaches zero, Update waits
 * _timeToEnd seconds and then sets ManageLevel.isGameEnded to true and isGameWon to false.
 */
using System;
using UnityEngine;
[Serializable]
public class castleControl : MonoBehaviour
{
	public GameObject GUICamera;
	public float currentHP;
	public GameObject HornAudio;
	public GameObject LevelAudio;
	public GameObject BossAudio;
	public float CastleColliderRadius;
	public GameObject DamagedParticles1;
	public GameObject DamagedParticles2;
	public GameObject DestroyedParticles;
	public float TimeForLevelSoundToStart;
	private bool _isBoss;
	private float _levelSoundDelay;
	private float startHP;
	/// <summary>
	/// Music phase: 0 before the horn, 1 while waiting for the song, 2 once the song plays. Setting
	/// it to 2 through ChangeFirstSound keeps both branches in Update from starting anything.
	/// </summary>
	private int _firstSound;
	private GameObject _songToPlay;
	private GameObject state1Damage;
	private GameObject state2Damage;
	private GameObject state3Damage;
	private float _timeToEnd;
	private float _timePassed;
	private bool _castleDead;
	private bool _isBossActive;
	private GUIControl guiControl;
	private bool _animateHearth;
	private int _hearthState;
	private GameObject _theHearth;
	public castleControl()
	{
		TimeForLevelSoundToStart = (float)5;
		_timeToEnd = (float)3;
	}
	public virtual void ChangeFirstSound(int theIndex)
	{
		_firstSound = theIndex;
	}
	public virtual bool setDamage(float theDamage)
	{
		currentHP -= theDamage;
		// Thresholds on remaining HP: above 75% gives index 0, above 45% index 1, above 0 index 2,
		// and anything else 3. With 100 starting HP, dropping to 40 gives index 2.
		if (currentHP/startHP > 0.75f)
		{
			base.gameObject.GetComponentInChildren<stateControl>().newIndex = 0;
			base.gameObject.GetComponentInChildren<stateControl>().MakeRed();
			_animateHearth = true;
		}
		else
		{
			if (currentHP/startHP > 0.45f)
			{
				base.gameObject.GetComponentInChildren<stateControl>().newIndex = 1;
				base.gameObject.GetComponentInChildren<stateControl>().MakeRed();
				_animateHearth = true;
				if (!state1Damage.activeInHierarchy)
				{
					state1Damage.SetActive(true);
				}
			}
			else
			{
				if (currentHP/startHP > 0)
				{
					base.gameObject.GetComponentInChildren<stateControl>().newIndex = 2;
					base.gameObject.GetComponentInChildren<stateControl>().MakeRed();
					_animateHearth = true;
					// The second particle effect replaces the first only while the first is
					// showing, so the effects advance through the stages in order.
					if (state1Damage.activeInHierarchy)
					{
						state1Damage.SetActive(false);
						state2Damage.SetActive(true);
					}
				}
				else
				{
					base.gameObject.GetComponentInChildren<stateControl>().newIndex = 3;
					if (state2Damage.activeInHierarchy)
					{
						state2Damage.SetActive(false);
						state3Damage.SetActive(true);
					}
					_castleDead = true;
					return false;
				}
			}
		}
		return true;
	}
	public virtual void SetSongToPlay()
	{
		// Levels 10, 20, 30, 40, 50 and 51 get the boss track and the boss music rules.
		switch (GUIControl.levelToLoad)
		{
		case 10:
		case 20:
		case 30:
		case 40:
		case 50:
		case 51:
			_songToPlay = BossAudio;
			_isBoss = true;
			return;
		}
		_songToPlay = LevelAudio;
	}
	public virtual void MakeBossActive()
	{
		_isBossActive = true;
	}
	public virtual void ManageHearthAnimation()
	{
		// The pulse grows to 1.3, shrinks to 0.8, grows to 1.6 and settles at 0.92, moving 8 units
		// per second. Each stage advances on the frame after its target is reached, and a new hit
		// during a pulse continues from the current stage.
		if (_animateHearth)
		{
			float scaleStep = Time.deltaTime*8;
			Vector3 newScale;
			newScale = default(Vector3);
			if (_hearthState == 0)
			{
				newScale = Vector3.MoveTowards(_theHearth.transform.localScale, new Vector3(1.3f, 1.3f, 1.3f), scaleStep);
				if (_theHearth.transform.localScale == new Vector3(1.3f, 1.3f, 1.3f))
				{
					_hearthState = 1;
				}
				_theHearth.transform.localScale = newScale;
			}
			else
			{
				if (_hearthState == 1)
				{
					newScale = Vector3.MoveTowards(_theHearth.transform.localScale, new Vector3(0.8f, 0.8f, 0.8f), scaleStep);
					if (_theHearth.transform.localScale == new Vector3(0.8f, 0.8f, 0.8f))
					{
						_hearthState = 2;
					}
					_theHearth.transform.localScale = newScale;
				}
				else
				{
					if (_hearthState == 2)
					{
						newScale = Vector3.MoveTowards(_theHearth.transform.localScale, new Vector3(1.6f, 1.6f, 1.6f), scaleStep);
						if (_theHearth.transform.localScale == new Vector3(1.6f, 1.6f, 1.6f))
						{
							_hearthState = 3;
						}
						_theHearth.transform.localScale = newScale;
					}
					else
					{
						if (_hearthState == 3)
						{
							newScale = Vector3.MoveTowards(_theHearth.transform.localScale, new Vector3(0.92f, 0.92f, 0.92f), scaleStep);
							if (_theHearth.transform.localScale == new Vector3(0.92f, 0.92f, 0.92f))
							{
								_hearthState = 0;
								_animateHearth = false;
							}
							_theHearth.transform.localScale = newScale;
						}
					}
				}
			}
		}
	}
	public virtual void Start()
	{
		currentHP = base.gameObject.GetComponent<healthControl>().healthPoints;
		startHP = currentHP;
		state1Damage = DamagedParticles1;
		state2Damage = DamagedParticles2;
		state3Damage = DestroyedParticles;
		if (state1Damage.activeInHierarchy)
		{
			state1Damage.SetActive(false);
		}
		if (state2Damage.activeInHierarchy)
		{
			state2Damage.SetActive(false);
		}
		if (state3Damage.activeInHierarchy)
		{
			state3Damage.SetActive(false);
		}
		ObjectsInLevel.AddCastle(base.gameObject);
		ObjectsInLevel.SetCastleRadius(CastleColliderRadius);
		SetSongToPlay();
		_theHearth = GUICamera.GetComponent<GUIButtons>().HearthIcon;
	}
	public virtual void Update()
	{
		if (GUIControl.currentState == 1)
		{
			if (!_isBoss)
			{
				// Outside boss levels the horn plays once, and the level song starts after
				// TimeForLevelSoundToStart seconds of unpaused time.
				if (_firstSound == 0)
				{
					HornAudio.audio.Play();
					_firstSound = 1;
				}
				if (_firstSound == 1 && Time.timeScale != 0)
				{
					_levelSoundDelay += Time.deltaTime;
					if (_levelSoundDelay > TimeForLevelSoundToStart)
					{
						_songToPlay.audio.Play();
						_firstSound = 2;
					}
				}
			}
		}
		ManageHearthAnimation();
		if (GUIControl.currentState == 1 || GUIControl.currentState == 0)
		{
			if (_isBoss)
			{
				if (_firstSound == 0)
				{
					_firstSound = 1;
				}
				// On boss levels no horn is started here; the song waits until HornAudio is silent
				// and time is not paused.
				if (_firstSound == 1 && !HornAudio.audio.isPlaying && Time.timeScale != 0)
				{
					_songToPlay.audio.Play();
					_firstSound = 2;
				}
			}
		}
		if (_castleDead)
		{
			_timePassed += Time.deltaTime;
			if (_timePassed > _timeToEnd)
			{
				ManageLevel.isGameEnded = true;
				ManageLevel.isGameWon = false;
			}
		}
	}
}
