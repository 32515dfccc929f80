/*
 * Runs the card-picking round. StartNewRound sends every card flying in, and a tap while cards are
 * showing picks one and drops the others. Update then plays a timed sequence: the opponent's card
 * flies in from a hand position with the VS text, win and loss are marked, and control passes to
 * the main loop. The instance registers as Globals.g_cardController and subscribes to three events
 * whose handlers are empty. stateTimer is the only clock, and each transition resets it.
 */
using UnityEngine;

namespace RapBattle
{
    public class CardController : MonoBehaviour
    {

        /// <summary>
        /// kNoCards is reached after the winner is shown and has no Update branch, so the
        /// controller idles there until StartNewRound.
        /// </summary>
        public enum State
        {
            kShowingCards,
            kCardSelected,
            kShowingOpponentsCard,
            kShowingWinner,
            kNoCards,
            
        }


        public State state;
        float stateTimer;
        public GameObject willsHandPos;
        public GameObject wonCardPos;
        public Card[] cards;
        public Card opponentCard;
        public Card myCard;

        public AnimationCurve showWinCurve;
        public AnimationCurve cardSelectedCurve;
        public AnimationCurve willThrowCurveZ;
        public float willThrowDuration;
        public float tapActionDuration;
        public float showWinDuration;
        public float knockBackSize;
        public float willThrowBackSize;
        public float fallGravity;
        public float selectedCardMoverLag;
        public Vector3 loseFallVelocity;
        public float loseFallGravity;
    
        /// <summary>
        /// Only hit objects carrying a Card count. Outside kShowingCards a tap is logged but
        /// otherwise ignored.
        /// </summary>
        private void OnTap(TapGesture gesture)
        {
            GameObject hitObject = gesture.Selection;
            if (hitObject != null && hitObject.GetComponent<Card>() != null)
            {
                Debug.Log("Tapped on " + hitObject);
                if (state == State.kShowingCards)
                {
                    hitObject.GetComponent<Card>().GotTapped();
                    // TappedOneCard moves the state to kCardSelected, which blocks any further
                    // pick. myCard is set afterwards, but Update first reads it three seconds
                    // later.
                    TappedOneCard(hitObject.GetComponent<Card>());
                    myCard = hitObject.GetComponent<Card>();
                    //Tapped card
                }
                


            }	
	
        }

        public void StartNewRound()
        {
            state = State.kShowingCards;
            stateTimer = 0;
            HandleRapRoundStart();
        }


        void Awake()
        {
            Globals.g_cardController = this;
            AddListeners();
        }

        // Use this for initialization
        void Start()
        {

            
        }

        void AddListeners()
        {
            Messenger.AddListener(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION, HandlePlayerHighlightedSelection);
            Messenger.AddListener(Events.RAP_COMPARE_CHOICES, HandleCompareChoices);
            Messenger.AddListener(Events.RAP_COMPARE_CHOICES_END, HandleCompareChoicesEnd);
        }
        void OnDestroy()
        {
            RemoveListeners();
        }

        void RemoveListeners()
        {
            Messenger.RemoveListener(Events.RAP_ROUND_START_HIGHLIGHTED_SELECTION, HandlePlayerHighlightedSelection);
            Messenger.RemoveListener(Events.RAP_COMPARE_CHOICES, HandleCompareChoices);
            Messenger.RemoveListener(Events.RAP_COMPARE_CHOICES_END, HandleCompareChoicesEnd);
        }
        void HandlePlayerHighlightedSelection()
        {

        }
        void HandleRapRoundStart()
        {
            Gardadex_Utils.Log("Card Controller: HandleRapRoundStart");
            for (int i = 0; i < cards.Length; i++)
            {
                cards[i].StartFlying();
            }
        }

        void HandleCompareChoices()
        {

        }
        void HandleCompareChoicesEnd()
        {

        }
        void OnFingerDown()
        {
        }


        // Update is called once per frame
        void Update()
        {
            stateTimer += Time.deltaTime;
            // Timeline after a pick: 3 s in kCardSelected, 2 s showing the opponent's card, then
            // 1.5 s showing the winner, so the main loop is told about 6.5 s after the tap.
            switch (state)
            {
                case State.kCardSelected:
                    if (stateTimer >= 3.0f)
                    {
                        state = State.kShowingOpponentsCard;
                        stateTimer = 0.0f;
                        opponentCard.StartFlyingFrom(willsHandPos.transform.position);
                        Globals.g_screenController.StartVs();
                    }
                    
                    break;
                case State.kShowingOpponentsCard:
                    if (stateTimer >= 2.0f)
                    {
                        state = State.kShowingWinner;
                        stateTimer = 0.0f;
                        myCard.WonBattle();
                        opponentCard.LostBattle();
                    }

                    break;
                case State.kShowingWinner:
                    if (stateTimer >= 1.5f)
                    {
                        // The computer's option is fixed to SCISSORS before ShowWinner, so the
                        // player's rock wins, paper loses, and scissors ties and counts as a human
                        // win.
                        RapBattleData.SetComputerSelectedOption(ePlayerOption.SCISSORS);
                        Globals.g_mainLoop.ShowWinner();
						state = State.kNoCards;
						stateTimer = 0.0f;
                    }
                    break;
            }
        }

        /// <summary>
        /// Drops every card whose cardType differs from the chosen one, doubling the delay each
        /// time: three other cards fall after 0.1, 0.2 and 0.4 s. Cards that share the chosen type
        /// stay, including the chosen card.
        /// </summary>
        public void TappedOneCard(Card whichCard)
        {
            float delay = 0.1f;
            for(int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardType != whichCard.cardType)
                { 
                    cards[i].StartFalling(delay);
                    
                    delay *= 2.0f;
                }
            }
            state = State.kCardSelected;
            stateTimer = 0.0f;
        }
    }
}
