/*
 * Drives the player: arrow-key walking, an x-key jump with extra gravity, two attacks on z and c,
 * damage from Enemy triggers and potion pickups. Each frame, Update reads static flags that other
 * scripts set (ToEvent, EnemyN, UpgradeHP/UpgradeMP, RestartHPMP), clears them once handled, and
 * writes HP and MP back to GameStatusScript. Stats come from GameStatusScript: Defense picks the
 * damage taken per hit, Agility picks speed and jump speed, and Class adds the speedC, jumpSpeedC
 * and DamageAC modifiers. Update runs MejorasClass after Mejoras, so Mejoras uses the modifiers
 * set in the previous frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public BoxCollider2D Colaider;
    public Rigidbody2D rb2D;
    public SpriteRenderer spriteRenderer;
    public Animator animator;
    public float speed;
    public float jumpSpeed;
    public float standingSpeed;
    /// <summary>
    /// True for the first 0.5 s of either attack; while true, it blocks walking, jumping and
    /// starting the other attack.
    /// </summary>
    public bool Attacking;
    /// <summary>
    /// Stays true for 1 s after attack A starts, so A repeats at most once per second; AttackB
    /// plays the same role for attack B.
    /// </summary>
    public bool AttackA;
    public bool AttackB;
    public bool Jumping;
    /// <summary>
    /// Stays true for 0.5 s after a hit and blocks further Enemy damage during that window.
    /// </summary>
    public bool OnKnockBack;
    public bool KnockBack;
    /// <summary>
    /// Static lock shared with other scripts: at 1, movement, jumping and attacks are ignored and
    /// velocity is zeroed each frame; ClosePanelEN and other scripts set it back to 0.
    /// </summary>
    public static float ToEvent;
    public static bool faceLeft;
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;

    //Attacks
    public GameObject AttackAPrefab;
    public GameObject AttackALeftPrefab;
    public GameObject AttackBPrefab;
    public Transform SpawnAttackA;
    public Transform SpawnAttackB;

    //HP System
    public float DamageBase;
    public float DamageA;
    public float DamageB;
    public float actualHP;
    public float maxHP;
    public float actualMP;
    public float maxMP;
    public bool PlayerDefeat;

    //EN
    public GameObject PanelEN;
    /// <summary>
    /// Static signal set by other scripts: 1 opens PanelEN, 2 closes it, and closing resets it to
    /// 0.
    /// </summary>
    public static float EnemyN;
    public static float UpgradeHP;
    public static float UpgradeMP;

    //Recover 
    public float RecoverHP;
    public float RecoverMP;

    //Sound
    public AudioSource audioSourceEN;
    public AudioClip soundDamageA;

    //Warrior Class
    public static float DamageN;

    //Class Mejoras
    public float DamageAC;
    public float speedC;
    public float jumpSpeedC;
    public static float RestartHPMP;


    // Start is called before the first frame update
    void Start()
    {
        RestartHPMP = 0;

        DamageN = 0;

        RecoverHP = 0;
        RecoverMP = 0;

        UpgradeHP = 0;
        UpgradeMP = 0;
        // HP and MP are loaded from the persistent GameStatusScript values, so they carry over
        // between scenes.
        maxHP = GameStatusScript.MaxHealth;
        maxMP = GameStatusScript.MaxMagic;
        actualHP = GameStatusScript.Health;
        actualMP = GameStatusScript.Magic;

        OnKnockBack = false;
        KnockBack = false;
        DamageBase = 100;
 
        faceLeft = false;
        ToEvent = 0;
        speed = 6f;
        jumpSpeed = 6.5f;
        standingSpeed = 0f;
        Attacking = false;
        AttackA = false;
        AttackB = false;
        Jumping = false;
        // These calls change collision between layer pairs across the whole 2D physics world, not
        // only for this object.
        Physics2D.IgnoreLayerCollision(8, 18, true); 
        Physics2D.IgnoreLayerCollision(10, 18, true); 
        Physics2D.IgnoreLayerCollision(10, 9, true); 
        Physics2D.IgnoreLayerCollision(10, 11, true); 
        Physics2D.IgnoreLayerCollision(8, 11, true); 
        Physics2D.IgnoreLayerCollision(9, 10, true); 
        PlayerDefeat = false;
        // Besides hiding the panel, this also resets ToEvent and EnemyN to 0.
        ClosePanelEN();
    }

    // Update is called once per frame
    void Update()
    {
        // Another script sets RestartHPMP to 1 to make the player reload HP and MP from
        // GameStatusScript; it is cleared here so the reload happens once.
        if(RestartHPMP == 1){
            RefreshFloat();
            RestartHPMP = 0;
        }
        Move();

        if(faceLeft == false){
            transform.localScale = new Vector3(1,1,1);
        }
        if(faceLeft == true){
            transform.localScale = new Vector3(-1,1,1);
        }

        // Runs after Move, so while locked the zero velocity overrides the horizontal velocity
        // Move just set.
        if(ToEvent == 1){
            Standing();
        }
        Attack();
        Jump();
        if(CheckGround.isGrounded){
            animator.SetBool("Jump", false);
        }
        if (!CheckGround.isGrounded){
            animator.SetBool("Jump", true);
            animator.SetBool("Walk", false);
        }
        Mejoras();

        // HP and MP are written back to the shared store every frame, before the upgrade and clamp
        // steps below run.
        GameStatusScript.Health = actualHP;
        GameStatusScript.Magic = actualMP;

        if(EnemyN == 1){
            OpenPanelEN();
            if(DamageN == 0){
                PlaySoundDamgeN();
                DamageN = 1;
            }
        }

        if(EnemyN == 2){
            ClosePanelEN();
        }

        // An upgrade raises maxHP from the store and adds 10 current HP. For example, 95/100 HP
        // with a new max of 110 becomes 105/110.
        if(UpgradeHP == 1){
            maxHP = GameStatusScript.MaxHealth;
            actualHP = actualHP + 10f;
            UpgradeHP = 0;
        }
        if(UpgradeMP == 1){
            maxMP = GameStatusScript.MaxMagic;
            actualMP = actualMP + 10f;
            UpgradeMP = 0;
        }

        // Caps HP and MP at their maximums; this also bounds potion gains made in OnTriggerEnter2D
        // since the last frame.
        if(actualHP >= maxHP){
            actualHP = maxHP;
        }
        if(actualMP >= maxMP){
            actualMP = maxMP;
        }

        MejorasClass();
    }

    public void PlaySoundDamgeN()
    {
        audioSourceEN.clip = soundDamageA;
        audioSourceEN.Play();
    }

    public void OpenPanelEN(){
        PanelEN.SetActive(true);
    }
    public void ClosePanelEN(){
        PanelEN.SetActive(false);
        ToEvent = 0;
        EnemyN = 0;
    }

    //HP Functions

    public void DownHP(){
        // Each hit costs DamageA + DamageAC. For example, Defense 450 gives 23 and Class 4 gives
        // -5, so a hit takes 18 HP. HP can go below 0 here; CheckHP then resets it to 0.
        if(actualHP > 0){
            actualHP = actualHP - (DamageA + DamageAC);
        }
    }
    public void CheckHP(){
        // Sets both the static PanelDefeatController.PlayerDefeat and the local PlayerDefeat flag,
        // which stops OnTriggerEnter2D from applying more Enemy damage.
        if(actualHP <= 0){
            actualHP = 0;
            PanelDefeatController.PlayerDefeat = 1;
            PlayerDefeat = true;
        }
    }

    public void MejorasClass(){
        // Higher classes give more speed and jump bonus and a larger reduction in damage taken. A
        // Class value outside 0 to 5 matches no branch and keeps the previous modifiers.
        if(GameStatusScript.Class == 1){
            speedC = 0.25f;
            jumpSpeedC = 0.25f;
            DamageAC = -1f;
        }
        if(GameStatusScript.Class == 2){
            speedC = 0.5f;
            jumpSpeedC = 0.5f;
            DamageAC = -2f;
        }
        if(GameStatusScript.Class == 3){
            speedC = 0.75f;
            jumpSpeedC = 0.75f;
            DamageAC = -3f;
        }
        if(GameStatusScript.Class == 4){
            speedC = 1f;
            jumpSpeedC = 1f;
            DamageAC = -5f;
        }
        if(GameStatusScript.Class == 5){
            speedC = 1.25f;
            jumpSpeedC = 1.25f;
            DamageAC = -6f;
        }
        if(GameStatusScript.Class == 0){
            speedC = 0f;
            jumpSpeedC = 0f;
            DamageAC = 0f;
        }
    }

    public void Mejoras(){

        // Maps Defense to damage per hit: Defense exactly 1000 gives 10, and lower bands give more
        // damage, up to 30 below 10. For example, Defense 650 falls in 600–899 and gives 19. A
        // Defense value above 1000 or below 0 matches no band and leaves DamageA unchanged.
        if(GameStatusScript.Defense == 1000){
            DamageA = 10;
        }
        if(GameStatusScript.Defense >= 900 && GameStatusScript.Defense < 1000)
        {
            DamageA = 14;
        }
        if(GameStatusScript.Defense >= 600 && GameStatusScript.Defense < 900)
        {
            DamageA = 19;
        }
        if(GameStatusScript.Defense >= 500 && GameStatusScript.Defense < 600)
        {
            DamageA = 21;
        }
        if(GameStatusScript.Defense >= 400 && GameStatusScript.Defense <  500)
        {
            DamageA = 23;
        }
        if(GameStatusScript.Defense >= 300 && GameStatusScript.Defense < 400)
        {
            DamageA = 24;
        }
        if(GameStatusScript.Defense >= 200 && GameStatusScript.Defense < 300)
        {
            DamageA = 26;
        }
        if(GameStatusScript.Defense >= 100 && GameStatusScript.Defense < 200)
        {
            DamageA = 27;
        }
        if(GameStatusScript.Defense >= 10 && GameStatusScript.Defense < 100)
        {
            DamageA = 29;
        }
        if(GameStatusScript.Defense >= 0 && GameStatusScript.Defense < 10)
        {
            DamageA = 30;
        }

        // Only exact Agility values of 0, 10, 20, 30, 40 or 50 change speed; any other value keeps
        // the last speed. For example, Agility 30 with Class 2 gives speed 8.1 and jumpSpeed 8.8.
        if(GameStatusScript.Agility == 0){
            speed = 6f + speedC;
            jumpSpeed = 6.5f + jumpSpeedC;
        }
        if(GameStatusScript.Agility == 10){
            speed = 6.5f + speedC;
            jumpSpeed = 7f + jumpSpeedC;
        }
        if(GameStatusScript.Agility == 20){
            speed = 7f + speedC;
            jumpSpeed = 7.6f + jumpSpeedC;
        }
        if(GameStatusScript.Agility == 30){
            speed = 7.6f + speedC;
            jumpSpeed = 8.3f + jumpSpeedC;
        }
        if(GameStatusScript.Agility == 40){
            speed = 8.5f + speedC;
            jumpSpeed = 9f + jumpSpeedC;
        }
        if(GameStatusScript.Agility == 50){
            speed = 9f + speedC;
            jumpSpeed = 10.5f + jumpSpeedC;
        }
    }

    //Save Data
    public void RefreshFloat(){
        // Overwrites the local HP and MP with the stored values; Update calls this when
        // RestartHPMP is 1.
        maxHP = GameStatusScript.MaxHealth;
        maxMP = GameStatusScript.MaxMagic;
        actualHP = GameStatusScript.Health;
        actualMP = GameStatusScript.Magic;
    }

    public void PassFloat(){
        // Runs when the player touches a ChangeScene trigger; it saves the current HP and MP so
        // the next scene's Start can load them.
        GameStatusScript.AddClassPoints = 1;

        GameStatusScript.Health = actualHP;
        GameStatusScript.Magic = actualMP;

        GameStatusScript.AddClassPoints = 0;
    }

    public void Attack(){
        // Attack A costs nothing; attack B needs and costs 2 MP, deducted in SpawnAttackBVoid.
        // After 0.5 s of either attack, Attacking clears, so the other attack can start even
        // though the first attack's own flag stays set until 1 s.
        if (Input.GetKey ("z") && Attacking == false && AttackA == false && ToEvent == 0) {
            StartCoroutine(AttackAVoid());
        }
        if(Input.GetKey ("c") && Attacking == false && AttackB == false && actualMP >=2 && ToEvent == 0){
            StartCoroutine(AttackBVoid());
        }
    }

    public void Standing(){
        // Zeroes both axes, which also cancels gravity-driven fall speed for that frame.
        rb2D.velocity = new Vector2(0, 0);
    }

    public void Move()
    {
        if(Input.GetKey("left") && !Attacking && ToEvent == 0){          
            rb2D.velocity = new Vector2 (-speed, rb2D.velocity.y);
            faceLeft = true;
            animator.SetBool("Walk", true);
        }
        else if(Input.GetKey("right") && !Attacking && ToEvent == 0){
            rb2D.velocity = new Vector2 (+speed, rb2D.velocity.y);
            faceLeft = false;
            animator.SetBool("Walk", true);
        }
        else{
            // Also reached while attacking or while ToEvent is 1, so the player stops horizontally
            // in those states.
            rb2D.velocity = new Vector2(standingSpeed, rb2D.velocity.y);
            animator.SetBool("Walk", false);
        }
    }

    public void SpawnAttackAVoid(){
        // Facing left uses the separate left-facing prefab; both spawn at the same SpawnAttackA
        // transform.
        if(faceLeft == true){
            Instantiate(AttackALeftPrefab, SpawnAttackA.position, SpawnAttackA.rotation);
        }
        if(faceLeft == false){
            Instantiate(AttackAPrefab, SpawnAttackA.position, SpawnAttackA.rotation);
        }
    }
    public void SpawnAttackBVoid(){
        Instantiate(AttackBPrefab, SpawnAttackB.position, SpawnAttackB.rotation);
        actualMP = actualMP - 2;
    }

    IEnumerator AttackAVoid(){
        Attacking = true;
        AttackA = true;
        animator.SetBool("AttackA", true);
        SpawnAttackAVoid();
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("AttackA", false);
        Attacking = false;
        yield return new WaitForSeconds(0.5f);
        AttackA = false;
    }

    IEnumerator AttackBVoid(){
        Attacking = true;
        AttackB = true;
        animator.SetBool("AttackB", true);
        SpawnAttackBVoid();
        yield return new WaitForSeconds(0.5f);
        animator.SetBool("AttackB", false);
        Attacking = false;
        yield return new WaitForSeconds(0.5f);
        AttackB = false;
    }

    public void Jump()
    {
        // The jump needs the ground contact flag from CheckGround, and JumpCooldownVoid blocks a
        // new jump for 0.75 s.
        if (Input.GetKey ("x") && Jumping == false && CheckGround.isGrounded && Attacking == false && ToEvent == 0) {
            rb2D.velocity = new Vector2(rb2D.velocity.x, jumpSpeed);
            StartCoroutine(JumpCooldownVoid());
        }
        // While falling, this adds (fallMultiplier - 1) = 1.5 times Physics2D.gravity on top of
        // the body's normal gravity. While rising with x released, it adds 1 extra gravity
        // instead, so letting go early gives a shorter jump.
        if (rb2D.velocity.y < 0 && !CheckGround.isGrounded && ToEvent == 0)
        {
            rb2D.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }
        else if (rb2D.velocity.y > 0 && !Input.GetKey ("x") && ToEvent == 0)
        {
            rb2D.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }
    }

    public void ControlDamage(){
        // Increments a shared hit counter in GameStatusScript once for each damaging Enemy
        // contact.
        GameStatusScript.Damage++;
    }

    IEnumerator JumpCooldownVoid(){
        Jumping = true;
        yield return new WaitForSeconds(0.75f);
        Jumping = false;
    }

    void OnTriggerEnter2D(Collider2D col) 
    {
        // The hit order matters: take damage, check for defeat, count the hit, then start the 0.5
        // s knockback window and the fade flash.
        if(col.CompareTag("Enemy") && OnKnockBack == false && PlayerDefeat == false){
            DownHP();
            CheckHP();
            ControlDamage();
            StartCoroutine(OutOfKnockBack());
            StartCoroutine(ChangeColorIdle());
        }
        if(col.CompareTag("ChangeScene")){
            PassFloat();
        }
        // Potions add HP and MP without a cap here; the clamp in the next Update brings them down
        // to the maximums.
        if(col.CompareTag("Potion") && RecoverHP == 0){
            RecoverHP = 1;
            actualHP = actualHP +20;
            RecoverHP = 0;
        }
        if(col.CompareTag("MPPotion") && RecoverMP == 0){
            RecoverMP = 1;
            actualMP = actualMP +15;
            RecoverMP = 0;
        }
    }

    /// <summary>
    /// KnockBack is true only for the first 0.2 s, while OnKnockBack keeps the player from taking
    /// damage for the full 0.5 s.
    /// </summary>
    IEnumerator OutOfKnockBack(){
        KnockBack = true;
        OnKnockBack = true;
        yield return new WaitForSeconds(0.2f);
        KnockBack = false;
        yield return new WaitForSeconds(0.3f);
        OnKnockBack = false;
    }

    IEnumerator ChangeColorIdle()
    {
        // Flashes the sprite through two lower alpha levels, 0.1 s each, then restores it to fully
        // opaque.
        Color standardColor = new Color(1f, 1f, 1f, 1f);
        Color colorA = new Color(1f, 1f, 1f, 0.78431372549019607843137254901961f);
        Color colorC = new Color(1f, 1f, 1f, 0.39215686274509803921568627450980f);

        spriteRenderer.color = colorA;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = colorC;
        yield return new WaitForSeconds(0.1f);
        spriteRenderer.color = standardColor;
        
    }
}
