/*
 * Runs one tappable window in the two-player game. Each round it asks the multiplayer controller
 * for a character prefab, then uses the prefab's tag and the controller's window type to add a
 * winning costume, a non-winning extra costume or none, and shows them with a matching random move
 * clip for a random time. Update counts that time down and calls hide, which plays the Show-down
 * clips and resets the flags through init; a second later delayDestroy clears the window, calls
 * endRound and builds the next round. A first tap reports a win, a wrong tap, a monkey or a flash
 * and holds the window with stop_hiding, which init, the hide coroutines and delayDestroy check
 * before acting. Monkey rounds end by disabling the window, flash rounds run an 8-second effect,
 * and the public MonkeyTouched and ResetWindow interrupt a round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class windowMultiplayer : MonoBehaviour {

  //Controller
  public GameObject multiplayercontroller;

  //Janelas
  public GameObject friend;
  /// <summary>
  /// Its Animator shows the tap result: window-OK for a winner, window-KO for a wrong tap or a
  /// flash tap, window-KO-monkey for a monkey, and window-Tap for a tap that scores nothing.
  /// </summary>
  public GameObject feedback;
  public GameObject score;

  //Parent dos personagens
  public GameObject friendParent;
  /// <summary>
  /// Costume instances are created under this parent, and DestroyWindowElements also destroys every
  /// child left here.
  /// </summary>
  public GameObject thingParent;

  //Sons
  public AudioSource soundTap;
  public AudioSource soundWinner;
  public AudioSource soundWrong;
  public AudioSource soundMonkey;

  /// <summary>
  /// Selects the controller fields for this window: 1 uses the p1_ fields and isTwoItemsp1, and any
  /// other value uses the p2_ ones.
  /// </summary>
  public int player;

  //Timer
  public float timeOnAir;
  /// <summary>
  /// Seconds left before the window hides on its own, counted down by Update from timeOnAir.
  /// </summary>
  public float timer;
  public float count;
  /// <summary>
  /// Latches once the timer has called hide, so hide runs once per countdown; OnEnable and init
  /// clear it.
  /// </summary>
  public bool timeFinished;

  //Flags
  public bool isActive;
  /// <summary>
  /// Set only for a normal window that received the winning costume; a tap then reports
  /// winnerTouched, and init or MonkeyTouched reports winnerHide.
  /// </summary>
  public bool winner;
  /// <summary>
  /// Set when the window got a random costume that differs from the winning one; init and
  /// MonkeyTouched report it with extraHide.
  /// </summary>
  public bool extra;
  public bool pushed;
  public float pause;
  /// <summary>
  /// Appended to "w" to name the sorting layer of every instance, e.g. maskNumber 2 gives layer w2.
  /// </summary>
  public int maskNumber;
  /// <summary>
  /// Set from the Flash and Monkey prefab tags in build; they change tap handling and keep the
  /// character out of ReturnFriendToList.
  /// </summary>
  public bool isFlash;
  public bool isMonkey;
  /// <summary>
  /// Scales the countdown: at 2.0 a 3-second timer runs out in 1.5 seconds. OnEnable sets it back
  /// to 1.
  /// </summary>
  public float timeMultiplier;

    //Objetos temporarios para receber os prefabs dos game objects
  private GameObject windowfriend;
  private GameObject windowThing;
  private GameObject windowThingTop;
  private GameObject windowThingLow;
  /// <summary>
  /// Costume prefabs chosen by build: either thing alone or thingTop with thingLow, depending on
  /// the controller's isTwoItems flag; null ones are not instantiated.
  /// </summary>
  public GameObject thing;
  public GameObject thingTop;
  public GameObject thingLow;
  private GameObject extraThing;

  //Modo monkey e flash
  public GameObject background;

  /// <summary>
  /// Move-clip index picked by windowsFriendRandomAnim and reused by windowsThingRandomAnim, so the
  /// costumes move with the character.
  /// </summary>
  private int variant;
  /// <summary>
  /// True from build until the first tap or init, so only one tap per round is scored.
  /// </summary>
  private bool waiting;
  /// <summary>
  /// Blocks hide and ClickedHide while the flash effect plays; StopFlashEffect and delayDestroy
  /// clear it.
  /// </summary>
  private bool flash_touched = false;
  /// <summary>
  /// Stops a second monkey tap from counting, and makes delayDestroy wait 4 seconds instead of 2
  /// before ResetMonkey.
  /// </summary>
  private bool monkey_touched = false;
  /// <summary>
  /// When set, Update hides the character once it idles and disables the window once it is hidden,
  /// and delayDestroy disables the window instead of rebuilding it.
  /// </summary>
  public bool finished_dress;
  /// <summary>
  /// Holds the window after a tap: init, delayHideFriend, delayHideThing, delayDestroy and
  /// DestroyWindowElements do nothing while it is true; hide and ClickedHide clear it.
  /// </summary>
  public bool stop_hiding;
  /// <summary>
  /// Set when a winner roll fails; a later build whose type is winner then takes the winning
  /// costume without rolling.
  /// </summary>
  public bool forcedWinner;

  /// <summary>
  /// Set by hide and ClickedHide and cleared by build, so Update does not start a second hide for
  /// the same round.
  /// </summary>
  private bool isHidding = false;

  // Use this for initialization
  void OnEnable () {

    //Garantir que a janela está zerada quando ativarmos no controller
    DestroyWindowElements();
  	// These flags are cleared before build because build only ever sets them to true.
  	timeMultiplier = 1.0f;
    GetComponent<BoxCollider>().enabled = true;
    finished_dress = false;
    stop_hiding = false;
    // Clearing forcedWinner means a window that is enabled again does not start with a guaranteed
    // win.
    forcedWinner = false;
    winner = false;
    extra = false;
    timeFinished = false;
    isMonkey = false;
    isFlash = false;

    build();

  }

  private void Update(){

    //Hide random timmed
    if (timer > 0 && isActive){
      // The timer only counts while the window is active; init clears isActive, so the count stops
      // between a hide and the next build.
      timer -= Time.deltaTime * timeMultiplier;
    }
    // stop_hiding keeps a tapped window from hiding on time, and isHidding keeps a hide that has
    // already started from being repeated.
    if(timer <= 0 && isActive && !timeFinished && !stop_hiding && !isHidding){
      hide();
      timeFinished = true;
    }

    //Quando termina a sequencia monkey:
    if (finished_dress){

      // Any of the six clips waiting01 to waiting06 counts as the character idling.
      if(windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("waiting01") == true ||
        windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("waiting02") == true ||
        windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("waiting03") == true ||
        windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("waiting04") == true ||
        windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("waiting05") == true ||
        windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("waiting06") == true){

        // Once: a hide under way (isHidding, not held by stop_hiding) is left to run, since the
        // character stays idle until delayHideFriend plays Show-down on the next frame.
        if(!isHidding || stop_hiding){
          hide();
        }

      }else if(windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("hidden") == true ||
        windowfriend.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Show-down") == true){

        // Disabling the component stops Update and makes OnTouchDown ignore taps; enabling it
        // again runs OnEnable, which clears the window and builds a new round.
        this.enabled = false;

      }

    }

  }

  //Quando ouve o touch da janela, verifica se te resultado ou nao
  void OnTouchDown(){

    // A disabled window ignores taps, e.g. after a monkey round until ReappearAfterMonkey enables
    // it again.
    if(this.enabled == false){
        return;
    }

    // The checks below are separate ifs rather than an else-if chain; for a normal window, winner
    // decides between the win branch and the wrong branch.
    if(waiting){//Not insane

    soundTap.Play();
    // waiting is cleared at once, so a second tap during the result clips falls to the window-Tap
    // branch.
    waiting = false;

    if (winner){//ganhou

      multiplayercontroller.GetComponent<multiplayer>().winnerTouched(player);
      soundWinner.Play();
      randomSuccessAnim();
      feedback.GetComponent<Animator>().Play("window-OK");

      stop_hiding = true;
      // The 2-second delay lets the success clips play, and stop_hiding meanwhile keeps the timer
      // and any pending hide steps from clearing the window.
      Invoke("ClickedHide", 2.0f);

    }
    // Both extra windows and normal windows without a costume land here as wrong taps.
    if (!winner && !isMonkey && !isFlash){//perdeu (n faz nada no caso do monkey e flash)

      multiplayercontroller.GetComponent<multiplayer>().wrongTouched(player);
      randomFailAnim();
      feedback.GetComponent<Animator>().Play("window-KO");
      soundWrong.Play();

      stop_hiding = true;
      Invoke("ClickedHide", 2.0f);

    }
    if (isFlash && !flash_touched){//ganhou flash

      // flash_touched keeps hide and ClickedHide from interrupting the flash effect until
      // StopFlashEffect clears it.
      flash_touched = true;
      stop_hiding = true;
      feedback.GetComponent<Animator>().Play("window-KO");
      // No ClickedHide is scheduled here, so the window stays up; StopFlashEffect hides it after
      // the 8-second effect.
      StartCoroutine("specialFlashSequence");

    }
    // init clears isActive and waiting together, so this branch runs when isActive was cleared
    // some other way, as MonkeyTouched does.
    if(!isActive){

       feedback.GetComponent<Animator>().Play("window-Tap");

    }
    if (isMonkey && !monkey_touched){//ganhou monkey

      monkey_touched = true;
      feedback.GetComponent<Animator>().Play("window-KO-monkey");
      windowfriend.GetComponent<Animator>().Play("character-monkey-tap");

      stop_hiding = true;
      // finished_dress makes delayDestroy disable the window instead of building another round,
      // and makes Update disable it once the character is hidden.
      finished_dress = true;

      multiplayercontroller.GetComponent<multiplayer>().monkeyTouched(player);

      PlayCostumeFadeOutAnim();

      // ClickedHide is called at once rather than after 2 seconds, so delayDestroy follows 1.5
      // seconds after the tap; it also clears the stop_hiding set just above.
      ClickedHide();

    }

    }else{//insane

      // Taps after the first one in a round only play the tap feedback and report nothing.
      feedback.GetComponent<Animator>().Play("window-Tap");

    }

  }

  IEnumerator init() {

    // init runs 0.7 seconds after hide or ClickedHide, before delayDestroy fires at 1 or 1.5
    // seconds.
    yield return new WaitForSeconds(0.7f);

    // If a tap during the delay has set stop_hiding, this reset is skipped and the tap's own
    // result path keeps the window.
    if(!stop_hiding){

    if (winner){
      // Tells the controller that this window's winning or extra costume is leaving the screen.
      multiplayercontroller.GetComponent<multiplayer>().winnerHide(player);
    }
    if (extra){
      multiplayercontroller.GetComponent<multiplayer>().extraHide(player);
    }

    isActive = false;
    winner = false;
    pushed = false;
    extra = false;
    timeFinished = false;
    waiting = false;

    GetComponent<BoxCollider>().enabled = true;

    }

  }

  public void build() {

   // The controller returns a prefab; the instance is created further down, after the costumes are
   // chosen.
   friend = multiplayercontroller.GetComponent<multiplayer>().RandomWindowFriend(player);

   // A Monkey character wears this player's winning costume, but winner stays false, so a tap goes
   // to monkeyTouched rather than winnerTouched.
   if(friend.CompareTag("Monkey")){

     isMonkey = true;

      if(player == 1){
        if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp1 == false){
          thing = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinner;
        }else{
            thingTop = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerTop;
            thingLow = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerLow;
        }
      }else{
        if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp2 == false){
          thing = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinner;
        }else{
          thingTop = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerTop;
          thingLow = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerLow;
        }
      }

   }else if(friend.CompareTag("Flash")){
 
     // A Flash character gets a random extra costume, rerolled until it differs from this player's
     // winning one.
     isFlash = true;

     if(player == 1){

       if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp1 == false){
         thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
         while(thing == multiplayercontroller.GetComponent<multiplayer>().p1_thingWinner){//garante que o extra nao seja o winner
          thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
         }
       }else{
         thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
         // The top and bottom items are compared with the top and bottom winning fields.
         while(thingTop == multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerTop){//garante que o extra nao seja o winner
          thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
         }

         thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
         while(thingLow == multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerLow){//garante que o extra nao seja o winner
          thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
         }

       }

     }else{

       if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp2 == false){
         thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
         while(thing == multiplayercontroller.GetComponent<multiplayer>().p2_thingWinner){//garante que o extra nao seja o winner
           thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
         }
       }else{
         thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
         while(thingTop == multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerTop){//garante que o extra nao seja o winner
           thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
         }

         thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
         while(thingLow == multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerLow){//garante que o extra nao seja o winner
           thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
         }
       }

     }

   }else{//New option based on the probability

     // Only "winner" and "extra" are handled here; any other type leaves winner and extra false
     // and adds no new costume.
     var tipo = multiplayercontroller.GetComponent<multiplayer>().randomWindows(player);

     if (tipo == "winner"){

          // This branch clears forcedWinner, so the forcedWinner check below cannot turn the
          // guaranteed winner into an extra.
          if(forcedWinner){//vencedor foi forçado na interação anterior (nesse caso ele não pode ser um extra)

            winner = true;

            if(player == 1){
                if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp1 == false){
                    thing = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinner;
                }else{
                    thingTop = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerTop;
                    thingLow = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerLow;
                }
            }else{
                if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp2 == false){
                    thing = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinner;
                }else{
                    thingTop = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerTop;
                    thingLow = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerLow;
                }
            }

            forcedWinner = false;//para garantir que o forceWinner seja false

          }else{

           var sortVictory = Random.Range(0, 9);//gera numero entre 0 e 8
           // For example, a roll of 2 makes this window the winner, and a roll of 6 reports
           // winnerHide and sets forcedWinner.
           if (sortVictory <= 3.0f){//4 em 9 chances de win

             winner = true;

             if(player == 1){
                 if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp1 == false){
                     thing = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinner;
                 }else{
                     thingTop = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerTop;
                     thingLow = multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerLow;
                 }
             }else{
                 if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp2 == false){
                     thing = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinner;
                 }else{
                     thingTop = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerTop;
                     thingLow = multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerLow;
                 }
             }

           }else{//se der errado o sortVictory, o vencedor sorteado ocupará outra janela

             //faz s winner n aparecer
            multiplayercontroller.GetComponent<multiplayer>().winnerHide(player);

            // The forcedWinner check below runs in this same build and turns this window into an
            // extra or a normal window at once.
            forcedWinner = true;//nao aceitar extras nessa interação

           }

      }

     }

          // forcedWinner stays set until a winner build uses it, so every build in between rerolls
          // its type here, including an extra chosen by the controller.
          if(forcedWinner){//se o forceWinner for true

            // With totalExtras at zero the roll is skipped and the window is normal.
            if(multiplayercontroller.GetComponent<multiplayer>().totalExtras > 0){//só haver extra se tiver extras disponiveis

                var entraExtra = Random.Range(0, 9);//sorteia se entra um extra ou nao
                // For example, a roll of 4 adds an extra costume, and a roll of 5 gives a normal
                // window.
                if (entraExtra <= 4.0f){//5 em 9 chances
                  tipo = "extra";
                }else{
            
                  tipo = "normal";//volta para a lista da probabilidade
                }

            }else{

                tipo = "normal";//volta para a lista da probabilidade

            }

          }

     if (tipo == "extra"){

        // In both isTwoItems cases the costume is rerolled until it differs from the player's
        // winning one, with top and low checked separately.
        extra = true;

        if(player == 1){
            if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp1 == false){
                thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
                while(thing == multiplayercontroller.GetComponent<multiplayer>().p1_thingWinner){//garante que o extra nao seja o winner
                thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
                }
            }else{
                thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
                while(thingTop == multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerTop){//garante que o extra nao seja o winner
                thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
                }

                thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
                while(thingLow == multiplayercontroller.GetComponent<multiplayer>().p1_thingWinnerLow){//garante que o extra nao seja o winner
                thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
                }
            }
        }else{
            if(multiplayercontroller.GetComponent<multiplayer>().isTwoItemsp2 == false){
                thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
                while(thing == multiplayercontroller.GetComponent<multiplayer>().p2_thingWinner){//garante que o extra nao seja o winner
                thing = multiplayercontroller.GetComponent<multiplayer>().randomExtraThing();
                }
            }else{
                thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
                while(thingTop == multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerTop){//garante que o extra nao seja o winner
                thingTop = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingTop();
                }
                thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
                while(thingLow == multiplayercontroller.GetComponent<multiplayer>().p2_thingWinnerLow){//garante que o extra nao seja o winner
                thingLow = multiplayercontroller.GetComponent<multiplayer>().randomExtraThingLow();
                }
            }
        }
       }

    }


   //Timer
   timeOnAir = Random.Range(multiplayercontroller.GetComponent<multiplayer>().timeOnAirMin, multiplayercontroller.GetComponent<multiplayer>().timeOnAirMax);
   // timeOnAir was just drawn with Random.Range over float bounds, which can return any value from
   // timeOnAirMin to timeOnAirMax, both included; the countdown starts from it.
   timer = timeOnAir;

   isActive = true;
   // waiting arms the single scored tap for this round, and isHidding is cleared so Update can
   // hide the window on time.
   waiting = true;//controle falso clicado
   isHidding = false;


   //monta a janela
    windowfriend = Instantiate(friend, friendParent.transform);//adiciona amigos
    // Each instance goes on the sorting layer named from maskNumber, so it draws in this window's
    // layer.
    windowfriend.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingLayerName = ("w" + maskNumber);
    // Null prefabs are skipped, which is why DestroyWindowElements nulls each costume prefab whose
    // instance it removes.
    if (thing != null){//adiciona coisas para uair
      windowThing = Instantiate(thing, thingParent.transform);
      windowThing.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingLayerName = ("w" + maskNumber);
    }
    if(thingTop != null){
      windowThingTop = Instantiate(thingTop, thingParent.transform);
      windowThingTop.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingLayerName = ("w" + maskNumber);
    }
    if(thingLow != null){
      windowThingLow = Instantiate(thingLow, thingParent.transform);
      windowThingLow.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingLayerName = ("w" + maskNumber);
    }

   // show picks the move clip that both the character and its costumes play.
   show();

  }

  void show() {

      isActive = true;

      //Ponto de partida das janelas
      windowsFriendRandomAnim();
      // This call must come after windowsFriendRandomAnim, which sets the variant it reads.
      windowsThingRandomAnim();

  }

    public void hide() {

      // While the flash effect runs, hide does nothing; StopFlashEffect clears flash_touched and
      // then calls it.
      if(isFlash && flash_touched){
        return;
      }

      // Clearing stop_hiding lets the three steps below act even if an earlier tap held the
      // window.
      stop_hiding = false;
      isHidding = true;

      //para tudo que esta correndo
      StartCoroutine("delayHideThing");
      // These coroutines are started by name so that specialFlashSequence and ResetWindow can stop
      // them with StopCoroutine by name.
      StartCoroutine("delayHideFriend");
      StartCoroutine("init");


    }

    /// <summary>
    /// Unlike hide, this plays no Show-down clip and waits 1.5 seconds, leaving time for the tap's
    /// result clips, before delayDestroy.
    /// </summary>
    void ClickedHide(){

      if(isFlash && flash_touched){
        return;
      }

      stop_hiding = false;
      isHidding = true;

      Invoke("delayDestroy", 1.5f);
      StartCoroutine("init");

    }

    IEnumerator delayHideFriend() {

      //Esconder as janelas
      yield return new WaitForSeconds(0);

      // The zero-second wait resumes on a later frame; a tap in between sets stop_hiding and
      // cancels this hide.
      if(!stop_hiding){
       if (windowfriend != null){

         windowfriend.GetComponent<Animator>().Play("Show-down");
         // delayDestroy runs 1 second after Show-down starts; it clears the window and builds the
         // next round.
         Invoke("delayDestroy", 1f);

       }
     }

    }

    IEnumerator delayHideThing() {

      //Esconder as coisas
      yield return new WaitForSeconds(0);

      // Costume instances play their own Show-down; destroying them is left to the delayDestroy
      // that delayHideFriend schedules.
      if(!stop_hiding){
        if(windowThing != null){
          windowThing.GetComponentInChildren<Animator>().Play("Show-down");
        }
        if(windowThingTop != null){
          windowThingTop.GetComponentInChildren<Animator>().Play("Show-down");
        }
        if(windowThingLow != null){
          windowThingLow.GetComponentInChildren<Animator>().Play("Show-down");
        }
      }

    }

    IEnumerator specialFlashSequence() {

       yield return new WaitForSeconds(0);

       //para tudo
       StopCoroutine("delayHideFriend");
       // Stopping any hide that is under way keeps the window up for the flash effect.
       StopCoroutine("delayHideThing");
       StopCoroutine("init");
       
       background.GetComponent<Animator>().Play("background-flash");
       windowfriend.GetComponent<Animator>().Play("Special-Flash");
       feedback.GetComponent<Animator>().Play("window-flash-start");

       PlayCostumeFadeOutAnim();

       multiplayercontroller.GetComponent<multiplayer>().AccelerateFlashWindows(player);

       // StopFlashEffect then restores the window and hides it; MonkeyTouched can cancel this
       // Invoke and run StopFlashEffect early.
       Invoke("StopFlashEffect", 8f);//Começa a desacelerar as janelas depois de 8 segundos

    }

    void StopFlashEffect(){

      background.GetComponent<Animator>().Play("background-default");
      feedback.GetComponent<Animator>().Play("window-default");
       if(windowfriend != null){
         windowfriend.GetComponent<Animator>().Play("waiting02");
       }

       multiplayercontroller.GetComponent<multiplayer>().NormalizeFlashWindows(player);

       // flash_touched must be cleared before hide, which returns at once while it is true.
       flash_touched = false;

       hide();

    }

    /// <summary>
    /// Fades whichever costume instances exist; both the monkey tap and the flash sequence use it.
    /// </summary>
    void PlayCostumeFadeOutAnim(){

      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("costumes_fade-out");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("costumes_fade-out");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("costumes_fade-out");
      }

    }

    void delayDestroy(){

        // If a tap after hide started has set stop_hiding, the window is left up for the tap's own
        // path.
        if(!stop_hiding){
            DestroyWindowElements();

            // endRound is called once for each cleared window, whether the clearing came from the
            // timer, a tap or MonkeyTouchedDestroy.
            multiplayercontroller.GetComponent<multiplayer>().endRound();

            //Se for monkey ou slash, controla o tempo para poderem voltar ao normal
            float monkeyFlashDelay = 2.0f;
            if(isMonkey){
               if (monkey_touched){
                  monkeyFlashDelay = 4.0f;
               }

               // The local flags are cleared now, before build, because build only ever sets
               // isMonkey and isFlash to true.
               isMonkey = false;
               monkey_touched = false;
               Invoke("ResetMonkey",monkeyFlashDelay);
            }
             if(isFlash){
               if (flash_touched){
                  monkeyFlashDelay = 4.0f;
               }

               isFlash = false;
               flash_touched = false;
               Invoke("ResetFlash",monkeyFlashDelay);
            }

            // A finished monkey round disables the window here; a later enable, such as
            // ReappearAfterMonkey, builds the next round through OnEnable.
            if(!finished_dress){
              build();
            }else{
              this.enabled = false;
            }
        }

    }

    /// <summary>
    /// Clears this player's flash visibility flag on the controller: 1 picks p1, and any other
    /// value picks p2.
    /// </summary>
    void ResetFlash(){

      if(player == 1){
         multiplayercontroller.GetComponent<multiplayer>().p1_flash_visible = false;
         }else{
         multiplayercontroller.GetComponent<multiplayer>().p2_flash_visible = false;
      }

    }

    /// <summary>
    /// Same player rule as ResetFlash, for the monkey visibility flag.
    /// </summary>
    void ResetMonkey(){

      if(player == 1){
         multiplayercontroller.GetComponent<multiplayer>().p1_monkey_visible = false;
         }else{
         multiplayercontroller.GetComponent<multiplayer>().p2_monkey_visible = false;
      }

    }

  public void DestroyWindowElements () {

    // While a tap holds the window its instances are kept, which is why ResetWindow clears
    // stop_hiding first.
    if(stop_hiding){
        return;
    }

    if(windowThing != null){
      Destroy(windowThing);
      // The prefab field is nulled so build's null checks do not bring back a costume from an
      // earlier round, e.g. a single thing next to a new top and low pair.
      thing = null;
    }
    if(windowThingTop != null){
      Destroy(windowThingTop);
      thingTop = null;
    }
    if(windowThingLow != null){
      Destroy(windowThingLow);
      thingLow = null;
    }

    if(windowfriend != null){
     // Monkey and Flash characters are not handed back to the controller through
     // ReturnFriendToList.
     if(!isMonkey && !isFlash){
         multiplayercontroller.GetComponent<multiplayer>().ReturnFriendToList(friend, player);
     }
     Destroy(windowfriend);
    }

    // Destroy takes effect at the end of the frame, so the loop still sees every child; this also
    // removes children not held in the fields.
    if (friendParent.transform.childCount > 0) {
       foreach (Transform friend in friendParent.transform) {
         Destroy(friend.gameObject);
       }
     }
    if (thingParent.transform.childCount > 0) {
       foreach (Transform thing in thingParent.transform) {
         Destroy(thing.gameObject);
       }
     }

  }

  void windowsFriendRandomAnim() {

    // Random.Range(0, 6) gives 0 to 5, mapped to move-01 to move-06; for example, 2 plays move-03.
    variant = Random.Range(0, 6);

    if (variant == 0) {
      windowfriend.GetComponent<Animator>().Play("move-01");
    }
    if (variant == 1) {
      windowfriend.GetComponent<Animator>().Play("move-02");
    }
    if (variant == 2) {
      windowfriend.GetComponent<Animator>().Play("move-03");
    }
    if (variant == 3) {
      windowfriend.GetComponent<Animator>().Play("move-04");
    }
    if (variant == 4) {
      windowfriend.GetComponent<Animator>().Play("move-05");
    }
    if (variant == 5) {
      windowfriend.GetComponent<Animator>().Play("move-06");
    }
  }

  void windowsThingRandomAnim() {

    // Uses the variant set by windowsFriendRandomAnim, so with variant 2 every costume instance
    // also plays move-03.
    if (variant == 0) {
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("move-01");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("move-01");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("move-01");
      }
    }
    if (variant == 1) {
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("move-02");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("move-02");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("move-02");
      }
     }
    if (variant == 2) {
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("move-03");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("move-03");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("move-03");
      }
     }
    if (variant == 3) {
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("move-04");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("move-04");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("move-04");
      }
     }
    if (variant == 4) {
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("move-05");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("move-05");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("move-05");
      }
     }
    if (variant == 5) {
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("move-06");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("move-06");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("move-06");
      }
    }

  }

  void randomSuccessAnim(){

    // A roll of 0 or 1 picks the success clip pair; the character's clips are named success-01 and
    // success-02, while the costume clips are success01 and success02.
    var animVar = Random.Range(0, 2);

    if (animVar == 0) {
      windowfriend.GetComponent<Animator>().Play("success-01");
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("success01");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("success01");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("success01");
      }
    }else{
      windowfriend.GetComponent<Animator>().Play("success-02");
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("success02");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("success02");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("success02");
      }
    }
  }

  void randomFailAnim(){

    // A roll of 0, 1 or 2 picks fail-01 to fail-03 for the character and for every costume
    // instance.
    var animVar = Random.Range(0, 3);

    if (animVar == 0) {
      windowfriend.GetComponent<Animator>().Play("fail-01");
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("fail-01");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("fail-01");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("fail-01");
      }
    }
    if (animVar == 1) {
      windowfriend.GetComponent<Animator>().Play("fail-02");
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("fail-02");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("fail-02");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("fail-02");
      }
    }
    if (animVar == 2) {
      windowfriend.GetComponent<Animator>().Play("fail-03");
      if(windowThing != null){
        windowThing.GetComponentInChildren<Animator>().Play("fail-03");
      }
      if(windowThingTop != null){
        windowThingTop.GetComponentInChildren<Animator>().Play("fail-03");
      }
      if(windowThingLow != null){
        windowThingLow.GetComponentInChildren<Animator>().Play("fail-03");
      }
    }
  }

  public void MonkeyTouched(){

     // For a non-monkey window, this reports any winner or extra costume leaving, plays a fail
     // clip, holds the window and clears it 2.5 seconds later; finished_dress then disables it.
     if (!isMonkey){

       if (winner) {
         multiplayercontroller.GetComponent<multiplayer>().winnerHide(player);
       }
       if (extra) {
         multiplayercontroller.GetComponent<multiplayer>().extraHide(player);
       }

       isActive = false;
       finished_dress = true;

       randomFailAnim();

       stop_hiding = true;//pausar botar
       if(isFlash){//corta o tempo q a janela esta se movendo na velocidade do flash
         // The pending 8-second Invoke is cancelled so StopFlashEffect runs now and not a second
         // time later.
         CancelInvoke("StopFlashEffect");
         StopFlashEffect();
       }
       Invoke("MonkeyTouchedDestroy", 2.5f);

     }

     // This is scheduled for the monkey window too; if the window is disabled by then, enabling it
     // runs OnEnable, which builds a fresh round.
     Invoke("ReappearAfterMonkey", 5.0f);

  }

  void MonkeyTouchedDestroy(){
    // stop_hiding is cleared first because delayDestroy does nothing while it is set.
    stop_hiding = false;
    delayDestroy();
  }

  void ReappearAfterMonkey(){
    this.enabled = true;
  }

  public void ResetWindow(){//Chamado quando o endgame da comeco, quando o single player morre

    // Stops the named hide coroutines and, through CancelInvoke, every pending Invoke on this
    // component, such as delayDestroy, StopFlashEffect and the resets.
    this.StopCoroutine("delayHideFriend");
    this.StopCoroutine("delayHideThing");
    this.StopCoroutine("init");

    CancelInvoke();

    isMonkey = false;
    monkey_touched = false;
    isFlash = false;
    flash_touched = false;
    // stop_hiding must be false before DestroyWindowElements, which otherwise returns without
    // removing anything.
    stop_hiding = false;

    DestroyWindowElements();

  }

}
