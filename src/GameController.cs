using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/** main class that manages all the game states and in general the behaviour of the game in a supervised way */
public class GameController : MonoBehaviour
{
    //UI resources
    public Sprite zoneName, zone, act, banner, gotThrough, character, timeBonus, ringBonus, total;
    public AudioClip counter, finishCounter, anotherLife, winSound;
    public Font font;

    //Singleton instance
    public static GameController instance = null;
    public GameState startState { get; private set; }
    public GameState playState { get; private set; }
    public GameState endState { get; private set; }
    public GameState reloadState { get; private set; }
    public GameState gameOverState { get; private set; }

    public GameState currentState { get; private set; }
    public PhysicsController physController { get; private set; }
    public Canvas canvas;
    public GameObject player;
    public GameObject mainCamera { get; private set; }
    public AudioSource audioSource { get; private set; }

    public int currentLives { get; private set; }

    void Awake()
    {
        // If there's still no instantiated GameManager
        Singleton();
        if (instance != this) return;
        
        // Initilize possible states
        InitializeStates();

        // Find all the game objects
        FindComponents();

        // Set data
        currentLives = 3;
        // The start state needs physController and the canvas, so FindComponents must run before
        // OnAwake below.
        currentState = startState;

        // Check if desired values are assigned
        if(zoneName == null || zone == null || act == null || banner == null) { Debug.LogError("Error: Image missing"); }
        if(canvas == null) { Debug.LogError("Error: Canvas missing"); }
        if(player == null) { Debug.LogError("Error: Player missing"); }

        // Start current state
        currentState.OnAwake(this);
    }

    void Update()
    {
        currentState.OnExecute();
    }

    /** Change to desire GameState */
    public void ChangeState(GameState gs)
    {
        // OnExit of the old state runs before the new state is set, so exit cleanup cannot see the
        // new state.
        currentState.OnExit();
        currentState = gs;
        currentState.OnAwake(this);
    }

    /** Method used in the middle of an state transition */
    public void PlayClip(AudioClip clip)
    {
        // Stopping first makes the new clip start from the beginning even if the source was
        // already playing.
        audioSource.Stop();
        audioSource.clip = clip;
        audioSource.Play();
    }

    /** When Sonic dies */
    public void LifeLost()
    {
        // Lives are only counted down here; nothing in this class acts when they reach zero.
        currentLives--;
    }

    /** Init states */
    public void InitializeStates()
    {
        startState = new StartState();
        playState = new PlayState();
        endState = new EndState();
        reloadState = new ReloadState();
        gameOverState = new GameOverState();
    }

    /** Method to find all the game objects */
    public void FindComponents()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // Throws if no object is tagged Player, since the tag lookup then returns null.
        physController = player.GetComponent<PhysicsController>();
        canvas = FindObjectOfType<Canvas>();
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        audioSource = gameObject.GetComponent<AudioSource>();
        // Reloads call this again, which resets the source clip to the win sound.
        audioSource.clip = winSound;
    }

    /** Function to instantiate a UI element and define its features */
    public GameObject Instantiator(Sprite spr, Vector3 pos, float width, float height)
    {
        GameObject aux = new GameObject();
        aux.AddComponent<CanvasRenderer>();
        aux.AddComponent<Image>();
        aux.GetComponent<Image>().sprite = spr;
        aux.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        aux.name = "Image";
        // A screen-space canvas is assumed, so positions are in pixels; the element is placed
        // after parenting.
        aux.transform.SetParent(canvas.transform);
        aux.transform.position = pos;
        return aux;
    }

    public GameObject Instantiator(string text, Vector3 pos, float width, float height)
    {
        GameObject aux = new GameObject();
        aux.AddComponent<CanvasRenderer>();
        aux.AddComponent<Text>();
        aux.GetComponent<Text>().text = text;
        aux.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        aux.name = "ScoreText";
        aux.GetComponent<Text>().font = font;
        aux.GetComponent<Text>().fontSize = 30;
        aux.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
        aux.GetComponent<Text>().color = Color.white;
        aux.transform.SetParent(canvas.transform);
        aux.transform.position = pos;
        return aux;
    }

    /** Function to diff between singleton instances */
    private void Singleton()
    {
        // check if singleton exists
        if(instance == null)
        {
            instance = this;
        }
        else if(instance != this)
        {
            // Destroy is delayed, so Awake returns after this call to keep the duplicate from
            // making states, lookups and the start state's title cards.
            Destroy(gameObject); // multiple instances destroys itself
        }
        DontDestroyOnLoad(gameObject); // Only one instance exists
    }

    /** Destroys a game object */
    public void Destroyer(GameObject gObj)
    {
        Destroy(gObj);
    }

    /** Executes a coroutine */
    public void CoroutineLoad(IEnumerator coroutine)
    {
        StartCoroutine(coroutine);
    }
}

/** GameState abstract class that defines all the states */
public abstract class GameState
{
    //GameController instance
    protected GameController gameController;

    public abstract void OnAwake(GameController gc);
    public abstract void OnExecute();
    public abstract void OnExit();

}

/** StartState of GameState */
public class StartState : GameState
{
    //UI GameObjects
    GameObject zoneName;
    GameObject zone;
    GameObject act;
    GameObject banner;

    //Original end positions of UI gameObjects
    float zoneName_X = 1500f;
    float zone_X = 1500f;
    float act_Y = 1000f;
    float banner_Y = 1340f;

    //Final positions of UI gameObjects
    float zoneName_finalX = 570f;
    float zone_finalX = 715f;
    float act_finalY = 383f;
    float banner_finalY = 715f;

    const float TEXT_SPEED = 1000f;

    // help variables
    bool end1;
    bool end2;
    bool end3;
    bool end4;

    /** SubStates of StartState */
    enum SubState { FirstPhase, SecondPhase, WaitPhase, LastPhase}
    SubState currentSubState;

    public StartState()
    {
        
    }

    /** When StartState is initiated */
    public override void OnAwake(GameController gc)
    {

        // The state objects are reused across reloads, so each OnAwake makes new UI elements.
        gameController = gc;

        // UI GameObjects pos & dimensions
        zoneName = gameController.Instantiator(gameController.zoneName, new Vector3(zoneName_X, 630, 0), 350, 81);
        zone = gameController.Instantiator(gameController.zone, new Vector3(zone_X, 520, 0), 178, 81);
        act = gameController.Instantiator(gameController.act, new Vector3(760, act_Y, 0), 120, 97);
        banner = gameController.Instantiator(gameController.banner, new Vector3(307.6f, banner_Y, 0), 175, 625);

        // Current substate
        currentSubState = SubState.FirstPhase;

        // Can't move while in StartState
        gameController.physController.CanMove(false);
    }

    /** While playing in StartState */
    public override void OnExecute()
    {
        /* If we're in the begining phase */
        if(currentSubState == SubState.FirstPhase)
        {
            //Moves and Updates positions of UI elements untill they reach their positions
            if(zoneName.transform.position.x > zoneName_finalX)
            {
                zoneName.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end1 = true;
            }

            if(zone.transform.position.x > zone_finalX)
            {
                zone.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end2 = true;
            }

            if(act.transform.position.y > act_finalY)
            {
                act.transform.Translate(Vector3.down * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end3 = true;
            }

            if(banner.transform.position.y > banner_finalY)
            {
                banner.transform.Translate(Vector3.down * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end4 = true;
            }

            // The flags are reset to false by the last phase, which lets a reused StartState slide
            // in again.
            if(end1 && end2 && end3 && end4)
            {
                currentSubState = SubState.SecondPhase;
            }
                
        }

        /* If we're in the second phase */
        if(currentSubState == SubState.SecondPhase)
        {
            // Runs on the controller since GameState is not a MonoBehaviour; WaitPhase keeps this
            // from starting each frame.
            gameController.StartCoroutine(Wait(2));
            currentSubState = SubState.WaitPhase;
        }

        /* If we're in the last phase */
        if(currentSubState == SubState.LastPhase)
        {
            //Moves and Updates positions of UI elements untill they reach their original positions
            if(zoneName.transform.position.x < zoneName_X)
            {
                zoneName.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end1 = false;
            }

            if(zone.transform.position.x < zone_X)
            {
                zone.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end2 = false;
            }
            
            // The act card leaves downward, to minus its start y, rather than back to where it
            // came from.
            if(act.transform.position.y > -act_Y)
            {
                act.transform.Translate(Vector3.down * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end3 = false;
            }
            
            if(banner.transform.position.y < banner_Y)
            {
                banner.transform.Translate(Vector3.up * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end4 = false;
            }

            if(!end1 && !end2 && !end3 && !end4)
            {
                // Runs only when every card is off screen, then OnExit unlocks the player and
                // destroys the cards.
                gameController.ChangeState(gameController.playState);
            }
                
        }
    }

    /** Exit StartState */
    public override void OnExit()
    {
        //Player can move
        gameController.physController.CanMove(true);

        //Destroys all UI elements
        gameController.Destroyer(zoneName);
        gameController.Destroyer(zone);
        gameController.Destroyer(act);
        gameController.Destroyer(banner);
    }

    /** Method for waiting a seconds amount before moving into the next subState */
    IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        currentSubState = SubState.LastPhase;
    }
}

/** PlayState of GameController */
public class PlayState : GameState
{
    public PlayState()
    {

    }

    public override void OnAwake(GameController gc)
    {
        gameController = gc;
    }

    /** While playing */
    public override void OnExecute()
    {

    }

    /** Exit PlayState */
    public override void OnExit()
    {

    }
}

/** EndState of GameState */
public class EndState : GameState
{
    //Player stuff
    StateMachine playerSM;
    PlayerController playerC;

    //UI GameObjects
    GameObject sonicImage;
    GameObject gotThrough;
    GameObject act;
    GameObject timeBonus;
    GameObject ringBonus;
    GameObject total;
    GameObject timeText;
    GameObject ringText;
    GameObject totalText;
    
    //Original end positions of UI gameObjects
    float sonicImage_X = -130;
    float gotThrough_X = 1530f;
    float act_Y = 1100;
    float timeBonus_X = 1485;
    float ringBonus_X = 1543;
    float total_X = 1596;
    float timeText_X = 1840;
    float ringText_X = 1880;
    float totalText_X = 1940;

    // Final positions of UI gameObjects
    float sonicImage_finalX = 463.5f;
    float gotThrough_finalX = 570;
    float act_finalY = 626.5f;
    float timeBonus_finalX = 355;
    float ringBonus_finalX = 355;
    float total_finalX = 355;
    float timeText_finalX = 750;
    float ringText_finalX = 750;
    float totalText_finalX = 750;

    // Speed at which UI elements move
    float TEXT_SPEED = 1000f;

    //Stuff
    int timeBonusValue;
    int ringBonusValue;
    int totalValue;

    // helper values
    bool end1;
    bool end2;
    bool end3;
    bool end4;
    bool end5;
    bool end6;
    bool end7;
    bool end8;
    bool end9;

    bool endSound;

    /** Substates of EndState */
    enum SubState { FirstPhase, SecondPhase, LastPhase, WaitPhase }
    SubState currentSubState;

    public EndState()
    {
        
    }

    /** When EndState is configured */
    public override void OnAwake(GameController gc)
    {
        gameController = gc;

        //Stop player animations, things and hud
        playerSM = gameController.player.GetComponent<StateMachine>();
        playerC = gameController.player.GetComponent<PlayerController>();
        // Entry 6 of the player's states list is used to freeze the player here.
        playerSM.ChangeState(playerSM.actualState, playerSM.states[6]);
        gameController.physController.CanMove(false);
        playerC.StopWatch();

        // Initial Game Objects pos & dimension
        sonicImage = gameController.Instantiator(gameController.character, new Vector3(sonicImage_X, 661, 0), 213, 48);
        gotThrough = gameController.Instantiator(gameController.gotThrough, new Vector3(gotThrough_X, 631, 0), 345, 108);
        act = gameController.Instantiator(gameController.act, new Vector3(843, act_Y, 0), 144, 99);
        timeBonus = gameController.Instantiator(gameController.timeBonus, new Vector3(timeBonus_X, 432.5f, 0), 264, 57);
        ringBonus = gameController.Instantiator(gameController.ringBonus, new Vector3(ringBonus_X, 387, 0), 264, 57);
        total = gameController.Instantiator(gameController.total, new Vector3(total_X, 271, 0), 144, 57);
        // Worked value: a time of 10 gives a time bonus of 4700 and 20 rings give 2000.
        timeBonusValue = playerC.time * 470;
        ringBonusValue = playerC.rings * 100;
        totalValue = playerC.score;
        timeText = gameController.Instantiator(timeBonusValue.ToString(), new Vector3(timeText_X, 432.5f, 0), 225, 45.5f);
        ringText = gameController.Instantiator(ringBonusValue.ToString(), new Vector3(ringText_X, 387, 0), 225, 45.5f);
        totalText = gameController.Instantiator(totalValue.ToString(), new Vector3(totalText_X, 271, 0), 225, 45.5f);

        //Stop BackgroundMusic and play winSound
        GameObject.Find("BackgroundMusic").GetComponent<AudioSource>().Stop();
        gameController.CoroutineLoad(PlayWinSound());

        //Current substate
        currentSubState = SubState.FirstPhase;
    }

    /** While playing in EndState */
    public override void OnExecute()
    {
        /* If we're in the first phase */
        if(currentSubState == SubState.FirstPhase)
        {
            //Moves and Updates positions of UI elements untill they reach their positions
            if(sonicImage.transform.position.x < sonicImage_finalX)
            {
                sonicImage.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end1 = true;
            }
            if(gotThrough.transform.position.x > gotThrough_finalX)
            {
                gotThrough.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end2 = true;
            }
            if(act.transform.position.y > act_finalY)
            {
                act.transform.Translate(Vector3.down * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end3 = true;
            }
            if(timeBonus.transform.position.x > timeBonus_finalX)
            {
                timeBonus.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else{
                end4 = true;
            }
            if(ringBonus.transform.position.x > ringBonus_finalX)
            {
                ringBonus.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else{
                end5 = true;
            }
            if(total.transform.position.x > total_finalX)
            {
                total.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else{
                end6 = true;
            }
            if(timeText.transform.position.x > timeText_finalX)
            {
                timeText.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else{
                end7 = true;
            }
            if(ringText.transform.position.x > ringText_finalX)
            {
                ringText.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else{
                end8 = true;
            }
            if(totalText.transform.position.x > totalText_finalX)
            {
                totalText.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end9 = true;
            }

            // The tally waits for both the cards and the 5.5-second win sound.
            if(end1 && end2 && end3 && end4 && end5 && end6 && end7 && end8 && end9 && endSound)
            {
                currentSubState = SubState.SecondPhase;
                gameController.audioSource.clip = gameController.counter;
            }
                
        }

        /* If we're in the second phase */
        if(currentSubState == SubState.SecondPhase)
        {
            //Update the values of the UI element
            if(timeBonusValue > 0)
            {
                // Counts down 100 per frame, then 10; bonuses are multiples of 10, so they reach
                // exactly zero. Worked value: 4700 takes 47 frames.
                if (timeBonusValue < 100)
                {
                    totalValue += 10;
                    timeBonusValue -= 10;
                }
                else
                {
                    totalValue += 100;
                    timeBonusValue -= 100;
                }
                // The counter clip restarts every frame while counting, which gives a rapid
                // ticking.
                gameController.audioSource.Play();
            }
            else if (ringBonusValue > 0)
            {
                if (ringBonusValue < 100)
                {
                    totalValue += 10;
                    ringBonusValue -= 10;
                }
                else
                {
                    totalValue += 100;
                    ringBonusValue -= 100;
                }
                gameController.audioSource.Play();
            }
            else
            {
                // Entering WaitPhase makes the coroutine start only once.
                gameController.PlayClip(gameController.finishCounter);
                gameController.CoroutineLoad(WaitUntilLastPhase());
                currentSubState = SubState.WaitPhase;
            }

            timeText.GetComponent<Text>().text = timeBonusValue.ToString();
            ringText.GetComponent<Text>().text = ringBonusValue.ToString();
            totalText.GetComponent<Text>().text = totalValue.ToString();
            
        }

        if(currentSubState == SubState.WaitPhase)
        {

        }

        /* If we're in the last phase */
        if (currentSubState == SubState.LastPhase)
        {
            //Moves and Updates positions of UI elements untill they reach their original positions
            if (sonicImage.transform.position.x > sonicImage_X)
            {
                sonicImage.transform.Translate(Vector3.left * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end1 = false;
            }

            if (gotThrough.transform.position.x < gotThrough_X)
            {
                gotThrough.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end2 = false;
            }

            if (act.transform.position.y < act_Y)
            {
                act.transform.Translate(Vector3.up * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end3 = false;
            }

            if (timeBonus.transform.position.x < timeBonus_X)
            {
                timeBonus.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end4 = false;
            }

            if (ringBonus.transform.position.x < ringBonus_X)
            {
                ringBonus.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end5 = false;
            }

            if (total.transform.position.x < total_X)
            {
                total.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end6 = false;
            }

            if (timeText.transform.position.x < timeText_X)
            {
                timeText.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end7 = false;
            }

            if (ringText.transform.position.x < ringText_X)
            {
                ringText.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end8 = false;
            }

            if (totalText.transform.position.x < totalText_X)
            {
                totalText.transform.Translate(Vector3.right * Time.deltaTime * TEXT_SPEED);
            }
            else
            {
                end9 = false;
            }

            if (!end1 && !end2 && !end3 && !end4 && !end5 && !end6 && !end7 && !end8 && !end9)
            {
                FadeScreen.FadeToBlack();
                // Loads the menu only once the fade is fully black; until then it is checked each
                // frame.
                if(FadeScreen.image.color == Color.black)
                {
                    UnityEngine.SceneManagement.SceneManager.LoadScene("MenuScene");
                    // Destroying the controller removes the kept singleton, so the menu scene does
                    // not keep it.
                    gameController.Destroyer(gameController.gameObject);
                }
            }
        }
    }

    /** When EndState ends */
    public override void OnExit()
    {
        
    }

    /** Play winSound and wait to end its sound */
    IEnumerator PlayWinSound()
    {
        gameController.PlayClip(gameController.winSound);
        yield return new WaitForSeconds(5.5f);
        endSound = true;
    }

    /** Wait to start the last phase */
    IEnumerator WaitUntilLastPhase()
    {
        yield return new WaitForSeconds(1.5f);
        currentSubState = SubState.LastPhase;
    }
}

/** ReloadState of GameController */
public class ReloadState : GameState
{
    UnityEngine.SceneManagement.Scene newScene;

    public ReloadState()
    {
        
    }
    
    /** When ReloadState is configured */
    public override void OnAwake(GameController gc)
    {
        //Renames the player in order to not confuse it with the new one
        gameController = gc;
        // The old player still exists during this frame, so renaming it lets NewPlayerCreated tell
        // the two apart.
        gameController.player.name = "OldPlayer";

        //Reload level scene and identify it for late
        string name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        // LoadScene finishes on a later frame, which is why OnExecute polls for the new player.
        newScene = UnityEngine.SceneManagement.SceneManager.GetSceneByName(name);
    }

    /** While playing in ReloadState */
    public override void OnExecute()
    {
        //Find new game components and change to startState
        if (NewPlayerCreated())
        {
            gameController.FindComponents();
            gameController.ChangeState(gameController.startState);
        }
    }

    /** When ReloadState ends */
    public override void OnExit()
    {
        
    }

    /** Returns true if a new player appears on the screen */
    private bool NewPlayerCreated()
    {
        // Throws if no object with the Player tag exists at the moment of the check.
        return GameObject.FindGameObjectWithTag("Player").name == "Player";
    }
}
