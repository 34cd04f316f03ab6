/*
 * Shows a stats bar for the monster or weapon orb the player taps, and hides it when a tap lands
 * on nothing. Start lays out the bar, four text slots and three icon slots for one of two screen
 * layouts, then hides everything. Each frame, Update runs ManageClicks, which turns a short press
 * on a collider into a selection and sets _doCheck. While _doCheck holds, CheckSelectionKind
 * rewrites the texts and icons from the selected object's components about every 0.4 seconds. The
 * methods share the selection fields, the two timers and the positions that SetStaticValues
 * computes once, so SetStaticValues must run before any refresh.
 */
using System;
using UnityEngine;

[Serializable]
public class InfoBarControl : MonoBehaviour
{
    public GameObject IphoneBar;

    public GameObject IpadBar;

    public GameObject TextObject;

    public GameObject CooldownImage;

    public GameObject HealthImage;

    public GameObject MeleeAttackImage;

    public GameObject RangedAttackImage;

    public GameObject AttackSpeedImage;

    public GameObject CriticalImage;

    public GameObject GoldImage;

    public GameObject TigerClawImage;

    public GameObject DragonFireImage;

    public GameObject FairyAttackImage;

    public GameObject BurnImage;

    public GameObject SlowImage;

    public GameObject StunImage;

    public GameObject FreezeImage;

    public GameObject DeadImage;

    public GameObject CharmImage;

    public GameObject ShieldImage;

    public GameObject BarricadeImage;

    public GameObject StoneWallImage;

    public GameObject BronzeWallImage;

    public GameObject GoldWallImage;

    public GameObject FortifiedWallImage;

    public GameObject ThornsImage;

    public GameObject BloodyThornsImage;

    /// <summary>
    /// _text1 is the scene's TextObject itself. _text2 to _text4 are clones of it, made in
    /// SetStaticValues and parented to this object.
    /// </summary>
    private GameObject _text1;

    private GameObject _text2;

    private GameObject _text3;

    private GameObject _text4;

    /// <summary>
    /// These are world positions fixed once by SetStaticValues. The _t positions go to the four
    /// text objects, and icons are moved onto an _i position each time they are shown.
    /// </summary>
    private Vector3 _barPosition;

    private Vector3 _t1Position;

    private Vector3 _t2Position;

    private Vector3 _t3Position;

    private Vector3 _t4Position;

    private Vector3 _i1Position;

    private Vector3 _i2Position;

    private Vector3 _i3Position;

    private Vector3 _textScale;

    private Vector3 _imageScale;

    private bool _isIphone;

    private GameObject _theBar;

    /// <summary>
    /// _potentialSelected holds what the last press hit. It only becomes _selectedObject if the
    /// button is released soon enough.
    /// </summary>
    private GameObject _selectedObject;

    private GameObject _potentialSelected;

    /// <summary>
    /// _clickTimer counts the seconds the button is held. _checkTimer counts the seconds since the
    /// bar was last refreshed.
    /// </summary>
    private float _clickTimer;

    /// <summary>
    /// While this is true, Update calls CheckSelectionKind every frame.
    /// </summary>
    private bool _doCheck;

    private float _checkTimer;

    private bool _isActive;

    private int _selectedKind;

    /// <summary>
    /// Matches by substring, so a name like "ArrowOrb(Clone)" still gives "Arrow Orb". The first
    /// match in the order Arrow, Mage, Spear wins, and a name containing none of them returns null.
    /// </summary>
    public virtual string GetOrbName(string theName)
    {
        string orbName = null;
        if (theName.Contains("ArrowOrb"))
        {
            orbName = "Arrow Orb";
        }
        else if (theName.Contains("MageOrb"))
        {
            orbName = "Mage Orb";
        }
        else if (theName.Contains("SpearOrb"))
        {
            orbName = "Spear Orb";
        }
        return orbName;
    }

    /// <summary>
    /// Picks the layout from the screen width alone: exactly 1024 or 2048 pixels takes the iPad bar
    /// at 0.7 scale, and any other width takes the iPhone bar at full scale. d and d2 are the
    /// camera's visible world width and height, taken from the bottom-left and top-right screen
    /// corners.
    /// </summary>
    public virtual void SetStaticValues()
    {
        int screenWidth = Screen.width;
        Vector3 bottomLeft = Camera.main.ScreenToWorldPoint(new Vector3((float)0, (float)0, (float)0));
        Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3((float)screenWidth, (float)Screen.height, (float)0));
        float d = topRight.x - bottomLeft.x;
        float d2 = topRight.y - bottomLeft.y;
        if (screenWidth == 1024 || screenWidth == 2048)
        {
            _isIphone = false;
            _theBar = IpadBar;
            _imageScale = new Vector3(0.7f, 0.7f, (float)1);
            _textScale = new Vector3(0.7f, 0.7f, (float)1);
            _barPosition = new Vector3((float)3, 8.8f, (float)0);
            // Each x is a fraction of the view width measured from its left edge, minus d / 2 so
            // that it is relative to the view's centre, and y sits 0.8 below the top edge. For d =
            // 10, 0.41 gives 4.1 - 5 = -0.9. These are used directly as world positions, so they
            // land as intended when the view is centred on the world origin.
            _t1Position = new Vector3(d * 0.41f - d / 2, d2 / 2 - 0.8f, (float)-1);
            _t2Position = new Vector3(d * 0.6f - d / 2, d2 / 2 - 0.8f, (float)-1);
            _t3Position = new Vector3(d * 0.725f - d / 2, d2 / 2 - 0.8f, (float)-1);
            _t4Position = new Vector3(d * 0.86f - d / 2, d2 / 2 - 0.8f, (float)-1);
            _i1Position = new Vector3(d * 0.52f - d / 2, d2 / 2 - 0.8f, (float)-1);
            _i2Position = new Vector3(d * 0.685f - d / 2, d2 / 2 - 0.8f, (float)-1);
            _i3Position = new Vector3(d * 0.81f - d / 2, d2 / 2 - 0.8f, (float)-1);
        }
        else
        {
            _isIphone = true;
            _theBar = IphoneBar;
            _imageScale = new Vector3((float)1, (float)1, (float)1);
            _textScale = new Vector3((float)1, (float)1, (float)1);
            _barPosition = new Vector3((float)4, 8.1f, (float)0);
            // Same scheme with slightly different fractions, and 1.3 below the top edge instead of
            // 0.8.
            _t1Position = new Vector3(d * 0.4f - d / 2, d2 / 2 - 1.3f, (float)-1);
            _t2Position = new Vector3(d * 0.6f - d / 2, d2 / 2 - 1.3f, (float)-1);
            _t3Position = new Vector3(d * 0.73f - d / 2, d2 / 2 - 1.3f, (float)-1);
            _t4Position = new Vector3(d * 0.88f - d / 2, d2 / 2 - 1.3f, (float)-1);
            _i1Position = new Vector3(d * 0.52f - d / 2, d2 / 2 - 1.3f, (float)-1);
            _i2Position = new Vector3(d * 0.685f - d / 2, d2 / 2 - 1.3f, (float)-1);
            _i3Position = new Vector3(d * 0.82f - d / 2, d2 / 2 - 1.3f, (float)-1);
        }
        _theBar.transform.position = _barPosition;
        // TextObject is moved rather than copied and becomes the first slot. The three clones copy
        // its rotation and children, and every later lookup uses GetComponentInChildren to find
        // the TextMesh.
        _text1 = TextObject;
        _text1.transform.position = _t1Position;
        _text2 = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)_text1, _t2Position, _text1.transform.rotation);
        // Parenting keeps the clones under this object in the hierarchy while they keep the world
        // position they were given.
        _text2.transform.parent = this.transform;
        _text3 = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)_text1, _t3Position, _text1.transform.rotation);
        _text3.transform.parent = this.transform;
        _text4 = (GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)_text1, _t4Position, _text1.transform.rotation);
        _text4.transform.parent = this.transform;
        // Scaling runs after cloning so that all four text objects get the layout's text scale.
        ScaleAllElements();
    }

    /// <summary>
    /// Sets localScale on the four text objects and on every icon field that is assigned.
    /// Unassigned inspector fields are skipped, and the two bars keep their own scale.
    /// </summary>
    public virtual void ScaleAllElements()
    {
        if (_text1 != null)
        {
            _text1.transform.localScale = _textScale;
        }
        if (_text2 != null)
        {
            _text2.transform.localScale = _textScale;
        }
        if (_text3 != null)
        {
            _text3.transform.localScale = _textScale;
        }
        if (_text4 != null)
        {
            _text4.transform.localScale = _textScale;
        }
        if (CooldownImage != null)
        {
            CooldownImage.transform.localScale = _imageScale;
        }
        if (HealthImage != null)
        {
            HealthImage.transform.localScale = _imageScale;
        }
        if (MeleeAttackImage != null)
        {
            MeleeAttackImage.transform.localScale = _imageScale;
        }
        if (RangedAttackImage != null)
        {
            RangedAttackImage.transform.localScale = _imageScale;
        }
        if (AttackSpeedImage != null)
        {
            AttackSpeedImage.transform.localScale = _imageScale;
        }
        if (CriticalImage != null)
        {
            CriticalImage.transform.localScale = _imageScale;
        }
        if (GoldImage != null)
        {
            GoldImage.transform.localScale = _imageScale;
        }
        if (TigerClawImage != null)
        {
            TigerClawImage.transform.localScale = _imageScale;
        }
        if (DragonFireImage != null)
        {
            DragonFireImage.transform.localScale = _imageScale;
        }
        if (FairyAttackImage != null)
        {
            FairyAttackImage.transform.localScale = _imageScale;
        }
        if (BurnImage != null)
        {
            BurnImage.transform.localScale = _imageScale;
        }
        if (SlowImage != null)
        {
            SlowImage.transform.localScale = _imageScale;
        }
        if (StunImage != null)
        {
            StunImage.transform.localScale = _imageScale;
        }
        if (FreezeImage != null)
        {
            FreezeImage.transform.localScale = _imageScale;
        }
        if (DeadImage != null)
        {
            DeadImage.transform.localScale = _imageScale;
        }
        if (CharmImage != null)
        {
            CharmImage.transform.localScale = _imageScale;
        }
        if (ShieldImage != null)
        {
            ShieldImage.transform.localScale = _imageScale;
        }
        if (BarricadeImage != null)
        {
            BarricadeImage.transform.localScale = _imageScale;
        }
        if (StoneWallImage != null)
        {
            StoneWallImage.transform.localScale = _imageScale;
        }
        if (BronzeWallImage != null)
        {
            BronzeWallImage.transform.localScale = _imageScale;
        }
        if (GoldWallImage != null)
        {
            GoldWallImage.transform.localScale = _imageScale;
        }
        if (FortifiedWallImage != null)
        {
            FortifiedWallImage.transform.localScale = _imageScale;
        }
        if (ThornsImage != null)
        {
            ThornsImage.transform.localScale = _imageScale;
        }
        if (BloodyThornsImage != null)
        {
            BloodyThornsImage.transform.localScale = _imageScale;
        }
    }

    /// <summary>
    /// Deactivates both bars, all four text objects and every icon, skipping unassigned fields and
    /// those already inactive. CheckSelectionKind relies on this to clear the icons of the previous
    /// refresh before it shows the new set.
    /// </summary>
    public virtual void HideAllElements()
    {
        if (IphoneBar != null && IphoneBar.activeInHierarchy)
        {
            IphoneBar.SetActive(false);
        }
        if (IpadBar != null && IpadBar.activeInHierarchy)
        {
            IpadBar.SetActive(false);
        }
        if (_text1 != null && _text1.activeInHierarchy)
        {
            _text1.SetActive(false);
        }
        if (_text2 != null && _text2.activeInHierarchy)
        {
            _text2.SetActive(false);
        }
        if (_text3 != null && _text3.activeInHierarchy)
        {
            _text3.SetActive(false);
        }
        if (_text4 != null && _text4.activeInHierarchy)
        {
            _text4.SetActive(false);
        }
        if (CooldownImage != null && CooldownImage.activeInHierarchy)
        {
            CooldownImage.SetActive(false);
        }
        if (HealthImage != null && HealthImage.activeInHierarchy)
        {
            HealthImage.SetActive(false);
        }
        if (MeleeAttackImage != null && MeleeAttackImage.activeInHierarchy)
        {
            MeleeAttackImage.SetActive(false);
        }
        if (RangedAttackImage != null && RangedAttackImage.activeInHierarchy)
        {
            RangedAttackImage.SetActive(false);
        }
        if (AttackSpeedImage != null && AttackSpeedImage.activeInHierarchy)
        {
            AttackSpeedImage.SetActive(false);
        }
        if (CriticalImage != null && CriticalImage.activeInHierarchy)
        {
            CriticalImage.SetActive(false);
        }
        if (GoldImage != null && GoldImage.activeInHierarchy)
        {
            GoldImage.SetActive(false);
        }
        if (TigerClawImage != null && TigerClawImage.activeInHierarchy)
        {
            TigerClawImage.SetActive(false);
        }
        if (DragonFireImage != null && DragonFireImage.activeInHierarchy)
        {
            DragonFireImage.SetActive(false);
        }
        if (FairyAttackImage != null && FairyAttackImage.activeInHierarchy)
        {
            FairyAttackImage.SetActive(false);
        }
        if (BurnImage != null && BurnImage.activeInHierarchy)
        {
            BurnImage.SetActive(false);
        }
        if (SlowImage != null && SlowImage.activeInHierarchy)
        {
            SlowImage.SetActive(false);
        }
        if (StunImage != null && StunImage.activeInHierarchy)
        {
            StunImage.SetActive(false);
        }
        if (FreezeImage != null && FreezeImage.activeInHierarchy)
        {
            FreezeImage.SetActive(false);
        }
        if (DeadImage != null && DeadImage.activeInHierarchy)
        {
            DeadImage.SetActive(false);
        }
        if (CharmImage != null && CharmImage.activeInHierarchy)
        {
            CharmImage.SetActive(false);
        }
        if (ShieldImage != null && ShieldImage.activeInHierarchy)
        {
            ShieldImage.SetActive(false);
        }
        if (BarricadeImage != null && BarricadeImage.activeInHierarchy)
        {
            BarricadeImage.SetActive(false);
        }
        if (StoneWallImage != null && StoneWallImage.activeInHierarchy)
        {
            StoneWallImage.SetActive(false);
        }
        if (BronzeWallImage != null && BronzeWallImage.activeInHierarchy)
        {
            BronzeWallImage.SetActive(false);
        }
        if (GoldWallImage != null && GoldWallImage.activeInHierarchy)
        {
            GoldWallImage.SetActive(false);
        }
        if (FortifiedWallImage != null && FortifiedWallImage.activeInHierarchy)
        {
            FortifiedWallImage.SetActive(false);
        }
        if (ThornsImage != null && ThornsImage.activeInHierarchy)
        {
            ThornsImage.SetActive(false);
        }
        if (BloodyThornsImage != null && BloodyThornsImage.activeInHierarchy)
        {
            BloodyThornsImage.SetActive(false);
        }
    }

    /// <summary>
    /// Tells a tap from a hold. The press records what it hit, holding adds up time, and the
    /// release acts only if the hold lasted under 0.3 seconds.
    /// </summary>
    public virtual void ManageClicks()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = default(RaycastHit);
            // Only colliders within 20 units along the camera ray count. A miss leaves
            // _potentialSelected as it was, which is null because every release resets it.
            if (Physics.Raycast(ray.origin, ray.direction, out hit, (float)20))
            {
                if (hit.collider.gameObject)
                {
                    _potentialSelected = hit.collider.gameObject;
                }
                else
                {
                    _potentialSelected = null;
                }
            }
        }
        if (Input.GetMouseButton(0))
        {
            _clickTimer += Time.deltaTime;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // A short tap on an object selects it. Setting _checkTimer to 1, already past the 0.4
            // threshold, makes the first CheckSelectionKind call refresh at once instead of
            // waiting.
            if (!(_clickTimer >= 0.3f) && _potentialSelected != null)
            {
                _doCheck = true;
                _isActive = true;
                _selectedObject = _potentialSelected;
                _checkTimer = 1;
                HideAllElements();
            }
            else if (!(_clickTimer >= 0.3f) && _potentialSelected == null)
            {
                _doCheck = false;
                _isActive = false;
                _selectedObject = null;
                HideAllElements();
            }
            // Both are reset on every release so that the next press starts fresh.
            _potentialSelected = null;
            _clickTimer = 0;
        }
    }

    /// <summary>
    /// Runs every frame while _doCheck is set. It shows the bar at once and drops the selection if
    /// the object is gone, since Unity's null check is true for destroyed objects. Otherwise it
    /// rebuilds the bar whenever more than 0.4 seconds have passed, so values like HP follow the
    /// game. After a tap _checkTimer is 1 + deltaTime, so the first frame refreshes and resets the
    /// timer to 0, and the next refresh comes on the first frame after the timer passes 0.4.
    /// </summary>
    public virtual void CheckSelectionKind()
    {
        _checkTimer += Time.deltaTime;
        if (!_theBar.activeInHierarchy)
        {
            _theBar.SetActive(true);
        }
        if (_selectedObject == null)
        {
            _doCheck = false;
            _isActive = false;
            HideAllElements();
        }
        else if (!(_checkTimer <= 0.4f))
        {
            _checkTimer = 0;
            string objectName = null;
            int value = 0;
            int maxValue = 0;
            float delay = 0f;
            int effect = 0;
            // Hiding first clears the icons left by the earlier refresh or kind. This also
            // switches the bar off, so the bar and the first three text slots are switched back on
            // right after.
            HideAllElements();
            if (!_theBar.activeInHierarchy)
            {
                _theBar.SetActive(true);
            }
            if (!_text1.activeInHierarchy)
            {
                _text1.SetActive(true);
            }
            if (!_text2.activeInHierarchy)
            {
                _text2.SetActive(true);
            }
            if (!_text3.activeInHierarchy)
            {
                _text3.SetActive(true);
            }
            // Monsters are checked before orbs, and the first component found decides the layout.
            // Text 1 gets the name, icon slot 1 with text 2 shows current over maximum HP, icon
            // slot 2 with text 3 shows attack, and icon slot 3 shows an effect. The int casts drop
            // any fraction.
            if ((monsterControl)_selectedObject.GetComponent(typeof(monsterControl)))
            {
                _selectedKind = 1;
                objectName = _selectedObject.name;
                ((TextMesh)_text1.GetComponentInChildren(typeof(TextMesh))).text = MonsterPosition.GetMonsterName(objectName);
                if (HealthImage != null && !HealthImage.activeInHierarchy)
                {
                    HealthImage.SetActive(true);
                    HealthImage.transform.position = _i1Position;
                }
                value = (int)((monsterControl)_selectedObject.GetComponent(typeof(monsterControl))).GetHP();
                maxValue = (int)((monsterControl)_selectedObject.GetComponent(typeof(monsterControl))).monsterData.monsterHP;
                ((TextMesh)_text2.GetComponentInChildren(typeof(TextMesh))).text = value.ToString() + "/" + maxValue.ToString();
                if (MeleeAttackImage != null && !MeleeAttackImage.activeInHierarchy)
                {
                    MeleeAttackImage.SetActive(true);
                    MeleeAttackImage.transform.position = _i2Position;
                }
                value = (int)((monsterControl)_selectedObject.GetComponent(typeof(monsterControl))).monsterData.monsterAttack;
                ((TextMesh)_text3.GetComponentInChildren(typeof(TextMesh))).text = value.ToString();
                effect = FindEffectsIn(_selectedObject);
                SetMonsterEffectImage(effect);
            }
            else if ((weaponOrb)_selectedObject.GetComponent(typeof(weaponOrb)))
            {
                _selectedKind = 4;
                objectName = _selectedObject.name;
                ((TextMesh)_text1.GetComponentInChildren(typeof(TextMesh))).text = GetOrbName(objectName);
                if (CooldownImage != null && !CooldownImage.activeInHierarchy)
                {
                    CooldownImage.SetActive(true);
                    CooldownImage.transform.position = _i1Position;
                }
                delay = ((weaponOrb)_selectedObject.GetComponent(typeof(weaponOrb))).weaponAttack.weaponDelay;
                ((TextMesh)_text2.GetComponentInChildren(typeof(TextMesh))).text = delay.ToString() + " s";
                if (MeleeAttackImage != null && !MeleeAttackImage.activeInHierarchy)
                {
                    MeleeAttackImage.SetActive(true);
                    MeleeAttackImage.transform.position = _i2Position;
                }
                value = (int)((weaponControl)((weaponOrb)_selectedObject.GetComponent(typeof(weaponOrb))).activeWeapon.GetComponent(typeof(weaponControl))).weaponData.damage;
                ((TextMesh)_text3.GetComponentInChildren(typeof(TextMesh))).text = value.ToString();
                effect = (int)((weaponOrb)_selectedObject.GetComponent(typeof(weaponOrb))).weaponAttack.effectKind;
                SetMonsterEffectImage(effect);
            }
            else
            {
                _selectedObject = null;
                _doCheck = false;
                _isActive = false;
                HideAllElements();
            }
        }
    }

    /// <summary>
    /// Puts one effect icon in the third icon slot: 1 shows BurnImage, 2 shows SlowImage, and any
    /// other value shows nothing. Monster effects from FindEffectsIn and orb effectKind values both
    /// go through this same mapping.
    /// </summary>
    public virtual void SetMonsterEffectImage(int theIndex)
    {
        if (theIndex == 1)
        {
            if (BurnImage != null && !BurnImage.activeInHierarchy)
            {
                BurnImage.SetActive(true);
                BurnImage.transform.position = _i3Position;
            }
        }
        else if (theIndex == 2)
        {
            if (SlowImage != null && !SlowImage.activeInHierarchy)
            {
                SlowImage.SetActive(true);
                SlowImage.transform.position = _i3Position;
            }
        }
    }

    /// <summary>
    /// Returns 1 if FireEffectMonsterControl finds the monster, else 2 if IceEffectMonsterControl
    /// does, else 0. Fire wins, because the ice lookup is skipped once fire is found.
    /// </summary>
    public virtual int FindEffectsIn(GameObject theMonster)
    {
        int effect = 0;
        bool found = FireEffectMonsterControl.FindMonster(theMonster);
        if (found)
        {
            effect = 1;
        }
        else
        {
            found = IceEffectMonsterControl.FindMonster(theMonster);
        }
        if (effect == 0)
        {
            if (found)
            {
                effect = 2;
            }
        }
        return effect;
    }

    /// <summary>
    /// Layout has to come before hiding, because the text clones that HideAllElements deactivates
    /// only exist after SetStaticValues has made them.
    /// </summary>
    public virtual void Start()
    {
        SetStaticValues();
        HideAllElements();
    }

    /// <summary>
    /// ManageClicks runs first, so a new selection is shown in the same frame as the tap.
    /// </summary>
    public virtual void Update()
    {
        ManageClicks();
        if (_doCheck)
        {
            CheckSelectionKind();
        }
    }

    public virtual void Main()
    {
    }
}
