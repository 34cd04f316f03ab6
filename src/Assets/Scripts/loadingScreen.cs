/*
 * Runs a timed loading screen. Start first resets shared static state in GUIControl and
 * ManageLevel, and the MonsterPosition and UsedDefenses arrays. It then writes the current slot's
 * progress through SaveControl and picks a wait of 8 or 2 seconds. Update adds frame time and,
 * once past the wait, loads the stored scene additively a single time. It destroys this object
 * when Unity reports no level loading.
 */
using UnityEngine;

[System.Serializable]
public class loadingScreen : MonoBehaviour {

//	variables
	private GUIControl guiControl;	//	for begining the LoadLevel process
	/// <summary>
	/// Copied from GUIControl.sceneToLoad in Start, so a later change to that field doesn't affect
	/// this load.
	/// </summary>
	private string loadingScene;
	private MonsterPosition monsterPosition;//	needed to initialize all the ememy array values to 0
	private UsedDefenses usedDefenses;	//	needed to initialize all the defensive walls to not used
	/// <summary>
	/// Guards Update so LoadLevelAdditive runs once, even though the timer keeps passing the wait
	/// on later frames.
	/// </summary>
	private bool _didLoad;//	used to determine if the LoadLevel has run already
	private float _waitTimer;	//	used to keep loading up for a second or so
	private float _timeToWait;	//	longer in 1st level since there is a unique background
	private bool _isStaticImage;//	used to determine if loading screen is only a static image

	public virtual void ManageSave(){
		// Every slot-specific setter uses the slot number as a string key. Only the language is
		// saved without a slot.
		string slotToUse = GUIControl.CurrentSlot.ToString();
		SaveControl.SetMaxLevelReached(slotToUse, GUIControl.highestLevelLoaded);
		SaveControl.SetLastLevelPlayed(slotToUse, GUIControl.lastLevelPlayed);
		SaveControl.SetArrowOrbLevel(slotToUse, GUIControl.MaxArrowOrbLevel);
		SaveControl.SetMageOrbLevel(slotToUse, GUIControl.MaxMageOrbLevel);
		SaveControl.SetSpearOrbLevel(slotToUse, GUIControl.MaxSpearOrbLevel);
		SaveControl.SetAxeOrbLevel(slotToUse, GUIControl.MaxAxeOrbLevel);
		SaveControl.SetBallistaOrbLevel(slotToUse, GUIControl.MaxBallistaOrbLevel);
		SaveControl.SetCatapultOrbLevel(slotToUse, GUIControl.MaxCatapultOrbLevel);
		int[] lastOrbs = GUIControl.LastUsedOrbs;
		SaveControl.SetLastWeaponsUsed(slotToUse, lastOrbs);
		SaveControl.SetBarricadeLevel(slotToUse, GUIControl.MaxBarricadeLevel);
		SaveControl.SetThornLevel(slotToUse, GUIControl.MaxThornLevel);
		SaveControl.SetBloodyThornLevel(slotToUse, GUIControl.MaxBloodyThornLevel);
		SaveControl.SetFireSpellLevel(slotToUse, GUIControl.MaxFireSpell);
		SaveControl.SetIceSpellLevel(slotToUse, GUIControl.MaxIceSpell);
		SaveControl.SetLightningSpellLevel(slotToUse, GUIControl.MaxLightningSpell);
		SaveControl.SetCharmSpellLevel(slotToUse, GUIControl.MaxCharmSpell);
		int[] lastDefenses = GUIControl.LastUsedDefenses;
		SaveControl.SetLastDefensesUsed(slotToUse, lastDefenses);
		SaveControl.SetFireOrbLevel(slotToUse, GUIControl.MaxFireLevel);
		SaveControl.SetIceOrbLevel(slotToUse, GUIControl.MaxIceLevel);
		SaveControl.SetWindOrbLevel(slotToUse, GUIControl.MaxWindLevel);
		SaveControl.SetEarthOrbLevel(slotToUse, GUIControl.MaxEarthLevel);
		SaveControl.SetShadowOrbLevel(slotToUse, GUIControl.MaxShadowLevel);
		SaveControl.SetLightOrbLevel(slotToUse, GUIControl.MaxLightLevel);
		int[] lastElementals = GUIControl.LastUsedElementals;
		SaveControl.SetLastElementalsUsed(slotToUse, lastElementals);
		SaveControl.SetTigerLevel(slotToUse, GUIControl.MaxTigerLevel);
		SaveControl.SetDragonLevel(slotToUse, GUIControl.MaxDragonLevel);
		SaveControl.SetFairyLevel(slotToUse, GUIControl.MaxFairyLevel);
		SaveControl.SetKingsFavor(slotToUse, GUIControl.CurrentKingsFavor);
		SaveControl.SetName(slotToUse, GUIControl.currentName);
		SaveControl.SetLanguage(GUIControl.UsedLanguage);
		// Runs after all setters, so the values above are written out together.
		SaveControl.SaveChanges();
	}

//	Start ------------------
	public virtual void Start(){
		// Set before ManageSave runs, so the saved last level is the one about to load.
		GUIControl.lastLevelPlayed = GUIControl.levelToLoad;
		
		loadingScene = GUIControl.sceneToLoad;
		MonsterPosition.cleanArray();
		UsedDefenses.cleanQuadrants();
		GUIControl.GoldMultiplier = 1;
		// This is the state levelManager.Update treats as play mode, where it advances its second
		// counter.
		GUIControl.currentState = 1;
		GUIControl.LastMonster = null;
		GUIControl.DeadCounter = 0;
		ManageLevel.isLastWave = false;
		ManageLevel.isGameWon = false;
		ManageLevel.isGameEnded = false;
		ManageLevel.monstersInLevel = 0;

		// Must follow the resets above, and lastLevelPlayed must already be updated.
		ManageSave();
		
		// For example, highestLevelLoaded 4 gives an 8 second wait and 3 gives 2 seconds.
		if(GUIControl.highestLevelLoaded == 2 || GUIControl.highestLevelLoaded == 4){
			_timeToWait = 8;
		}
		else{
			_timeToWait = 2;
		}
	}
	
//	Update ------------------
	public virtual void Update(){
		_waitTimer += Time.deltaTime;
		// The comparison is strict, so with a 2 second wait the load starts on the first frame
		// whose total passes 2.0.
		if(_waitTimer > _timeToWait){
			if(!_didLoad)
			{
				// The flag is set before the call, so a slow load cannot start a second additive
				// load.
				_didLoad = true;
				Application.LoadLevelAdditive(loadingScene); 
			}
			// Checked every frame after the wait. The loader stays in place until Unity reports
			// the additive load finished, then removes itself.
			if(!Application.isLoadingLevel){
				Destroy(gameObject);
			}
		}
	}
	
	public virtual void Main(){}
}
