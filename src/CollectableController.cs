/*
 * Runs the on-screen side of collecting. At Start it hides all eighteen item displays and
 * broadcasts disable for the prank, part and homework groups; StartSetup then shows groups
 * according to saved progress. When SCHOOL_COLLECTABLE_COLLECTED arrives, it fades in a tinted
 * background, animates that item's display, plays a sound, sets and saves the matching game-state
 * flag, and refreshes the count text. Collecting the sixth prank queues a cutscene and reveals
 * parts and homework. When the display tween finishes, it hides the item and broadcasts the
 * sequence-complete event, which makes the scene collectables of that type destroy themselves.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CollectableController : MonoBehaviour {
    
    /// <summary>
    /// Background tinted behind the collected item; kept inactive and transparent between
    /// collections.
    /// </summary>
    [SerializeField] private tk2dSprite bgSprite;

	/// <summary>
	/// Display transforms, one per collectable type, chosen by GetItemByEnum and hidden by
	/// DisableItems.
	/// </summary>
	[SerializeField] private Transform tulipItem;
	[SerializeField] private Transform inquisitorItem;
	[SerializeField] private Transform ropeItem;
	[SerializeField] private Transform mirrorItem;
	[SerializeField] private Transform queenItem;
	[SerializeField] private Transform whoopieItem;
	
	[SerializeField] private Transform part1;
	[SerializeField] private Transform part2;
	[SerializeField] private Transform part3;
	[SerializeField] private Transform part4;
	[SerializeField] private Transform part5;
	[SerializeField] private Transform part6;
	
	[SerializeField] private Transform homework1;
	[SerializeField] private Transform homework2;
	[SerializeField] private Transform homework3;
	[SerializeField] private Transform homework4;
	[SerializeField] private Transform homework5;
	[SerializeField] private Transform homework6;
	
	/// <summary>
	/// Shows the three running totals, rewritten after setup and after each collection.
	/// </summary>
	[SerializeField] private tk2dTextMesh itemCountTextMesh;
	
	/// <summary>
	/// Type being displayed, held from HandleItemCollected until the display completes, then reset
	/// to NONE.
	/// </summary>
	private eCollectableType currentCollectable;
	/// <summary>
	/// Display transform, set as a side effect of GetItemByEnum and hidden when the display
	/// completes.
	/// </summary>
	private Transform currentCollectableTF;
    public CutsceneController cutsceneController;
    /// <summary>
    /// Queued when a collection brings the prank total to six.
    /// </summary>
    public CutsceneSequence cutsceneAfterFinalPrank;
	
	/// <summary>
	/// Every display and every group starts hidden; StartSetup decides what reappears.
	/// </summary>
	void Start () {
		DisableItems();
		AddListeners();
        HideCollectableItemType(eCollectableItemType.PRANK);
        HideCollectableItemType(eCollectableItemType.PART);
        HideCollectableItemType(eCollectableItemType.HOMEWORK);
	}	
    
	private void UpdateItemCount()
	{
		// Builds three lines, for example "Pranks:3", "Homework:1" and "Parts:0", with each total
		// read from the game state at call time.
		itemCountTextMesh.text = 
			"Pranks:" + Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() + 
			"\nHomework:" + Singleton<GameStateManager>.Instance.gameState.GetTotalHomeworkCollected() +
            "\nParts:" + Singleton<GameStateManager>.Instance.gameState.GetTotalPartsCollected();
	}
	
	void OnDestroy() {
		RemoveListeners();
	}
	
	/// <summary>
	/// Chooses what to show from progress. A new game waits for a cutscene that allows collectables
	/// before showing pranks. Fewer than six pranks, for example 4, shows pranks only. Six or more
	/// shows parts and homework, while pranks stay hidden from Start.
	/// </summary>
	public void StartSetup(bool isStartOfNewGame) {
        if (isStartOfNewGame) {
            // The listener stays until such a cutscene ends; RemoveListeners also drops it if none
            // ever does.
            Messenger<CutsceneSequence>.AddListener (CutsceneEvents.END_CUTSCENE, HandleEndOfCutsceneThatAllowsCollectables);
        }
        else if (Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() < 6) {
            ShowCollectableItemType(eCollectableItemType.PRANK);
        }
        else {
            ShowCollectableItemType(eCollectableItemType.PART);
            ShowCollectableItemType(eCollectableItemType.HOMEWORK);
        }
        
        // Background reset to transparent and inactive, so ShowBG starts from alpha zero.
        bgSprite.color = new Color(1, 1, 1, 0);
        bgSprite.gameObject.SetActive(false);
		
		UpdateItemCount();
	}
    
    /// <summary>
    /// Cutscenes without AllowCollectables are ignored and the listener is kept. The first cutscene
    /// that allows them removes it, so pranks are shown once.
    /// </summary>
    private void HandleEndOfCutsceneThatAllowsCollectables(CutsceneSequence cutscene) {
        if (cutscene.AllowCollectables) {
		    Messenger<CutsceneSequence>.RemoveListener (CutsceneEvents.END_CUTSCENE, HandleEndOfCutsceneThatAllowsCollectables);
            ShowCollectableItemType(eCollectableItemType.PRANK);
		}
    }
	
	private void DisableItems() {
		tulipItem.gameObject.SetActive(false);
		ropeItem.gameObject.SetActive(false);
		inquisitorItem.gameObject.SetActive(false);
		mirrorItem.gameObject.SetActive(false);
		queenItem.gameObject.SetActive(false);
		whoopieItem.gameObject.SetActive(false);
		
		part1.gameObject.SetActive(false);
		part2.gameObject.SetActive(false);
		part3.gameObject.SetActive(false);
		part4.gameObject.SetActive(false);
		part5.gameObject.SetActive(false);
		part6.gameObject.SetActive(false);
		
		homework1.gameObject.SetActive(false);
		homework2.gameObject.SetActive(false);
		homework3.gameObject.SetActive(false);
		homework4.gameObject.SetActive(false);
		homework5.gameObject.SetActive(false);
		homework6.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Group visibility changes only through broadcasts; each scene collectable compares the group
	/// with its own.
	/// </summary>
	private void HideCollectableItemType(eCollectableItemType itemType) {
		Messenger<eCollectableItemType>.Broadcast(Events.SCHOOL_COLLECTABLE_DISABLE_TYPE, itemType);
	}
	
	private void ShowCollectableItemType(eCollectableItemType itemType) {
		Messenger<eCollectableItemType>.Broadcast(Events.SCHOOL_COLLECTABLE_ENABLE_TYPE, itemType);
	}

    private void AddListeners() {
		Messenger<eCollectableType>.AddListener (Events.SCHOOL_COLLECTABLE_COLLECTED, HandleItemCollected);
	}
	
	private void RemoveListeners() {
		Messenger<eCollectableType>.RemoveListener (Events.SCHOOL_COLLECTABLE_COLLECTED, HandleItemCollected);
		Messenger<CutsceneSequence>.RemoveListener (CutsceneEvents.END_CUTSCENE, HandleEndOfCutsceneThatAllowsCollectables);
	}
	
	/// <summary>
	/// Display and sound start first. The flag is set before RegisterItemCollection, so the totals
	/// it reads already include this item, and the state is saved afterwards.
	/// </summary>
	private void HandleItemCollected(eCollectableType collectableType) {
		Debug.Log ("HandleItemCollected=" + collectableType);
		currentCollectable = collectableType;
		
		ShowBG();
		ShowUI(collectableType);
		
		PlayCollectedSound();
		
		// Types with no case, such as NONE, set no flag.
		switch (collectableType) {
			case eCollectableType.TULIP :
				Singleton<GameStateManager>.Instance.gameState.collectableTulip = true;
				break;
			case eCollectableType.INQUISITOR :
				Singleton<GameStateManager>.Instance.gameState.collectableInquisitor = true;
				break;
			case eCollectableType.MIRROR :
				Singleton<GameStateManager>.Instance.gameState.collectableMirror = true;
				break;
			case eCollectableType.QUEEN :
				Singleton<GameStateManager>.Instance.gameState.collectableQueen = true;
				break;
			case eCollectableType.ROPE :
				Singleton<GameStateManager>.Instance.gameState.collectableRope = true;
				break;
			case eCollectableType.WHOOPIE :
				Singleton<GameStateManager>.Instance.gameState.collectableWhoopie = true;
				break;
			
			case eCollectableType.PART1 :
				Singleton<GameStateManager>.Instance.gameState.collectablePart1 = true;
				break;
			case eCollectableType.PART2 :
				Singleton<GameStateManager>.Instance.gameState.collectablePart2 = true;
				break;
			case eCollectableType.PART3 :
				Singleton<GameStateManager>.Instance.gameState.collectablePart3 = true;
				break;
			case eCollectableType.PART4 :
				Singleton<GameStateManager>.Instance.gameState.collectablePart4 = true;
				break;
			case eCollectableType.PART5 :
				Singleton<GameStateManager>.Instance.gameState.collectablePart5 = true;
				break;
			case eCollectableType.PART6 :
				Singleton<GameStateManager>.Instance.gameState.collectablePart6 = true;
				break;
				
			case eCollectableType.HOMEWORK1 :
				Singleton<GameStateManager>.Instance.gameState.collectableHomework1 = true;
				break;
			case eCollectableType.HOMEWORK2 :
				Singleton<GameStateManager>.Instance.gameState.collectableHomework2 = true;
				break;
			case eCollectableType.HOMEWORK3 :
				Singleton<GameStateManager>.Instance.gameState.collectableHomework3 = true;
				break;
			case eCollectableType.HOMEWORK4 :
				Singleton<GameStateManager>.Instance.gameState.collectableHomework4 = true;
				break;
			case eCollectableType.HOMEWORK5 :
				Singleton<GameStateManager>.Instance.gameState.collectableHomework5 = true;
				break;
			case eCollectableType.HOMEWORK6 :
				Singleton<GameStateManager>.Instance.gameState.collectableHomework6 = true;
				break;	
		}
		
        RegisterItemCollection (collectableType);
		Singleton<GameStateManager>.Instance.SaveGameState();
		UpdateItemCount();
	}
	
	/// <summary>
	/// Only prank collections have a follow-up. When this collection brings the prank total to
	/// exactly six, the cutscene is queued and parts and homework are shown. Collecting the sixth
	/// prank gives 6 and triggers it; the fifth gives 5 and does nothing.
	/// </summary>
	private void RegisterItemCollection(eCollectableType collectableType) {
		eCollectableItemType itemType = GetItemTypeByEnum(collectableType);
		
		switch (itemType) {
			case eCollectableItemType.PRANK : 
				if (Singleton<GameStateManager>.Instance.gameState.GetTotalPranksCollected() == 6) {
					cutsceneController.QueueCutscene(cutsceneAfterFinalPrank, false);
					
					// all prank items have now been collected, show all part and homework items
					ShowCollectableItemType(eCollectableItemType.PART);
					ShowCollectableItemType(eCollectableItemType.HOMEWORK);
				}
				break;
			case eCollectableItemType.PART :
				break;
			case eCollectableItemType.HOMEWORK :
				break;	
			default :
				Debug.LogError ("Item type not found");
				break;		
		}
		
		UpdateItemCount();
	}

    /// <summary>
    /// Plays the AudioSource on this object through the component's audio property.
    /// </summary>
    private void PlayCollectedSound() {
        audio.Play();
    }

	// show animated colour background
	private void ShowBG() {
        bgSprite.gameObject.SetActive(true);
		bgSprite.color = new Color(1, 1, 1, 0);
        HOTween.To(bgSprite, 0.3f, new TweenParms().Prop ("color", new Color(1, 1, 1, 0.45f)));
	}
    
    // display the item; grow, then shrink and move it to the corner, then fade out the background
    private void ShowUI(eCollectableType collectableType) {
        Debug.Log ("CollectableController::ShowUI for item=" + collectableType);
        
        // The display is reset to the centre and unit scale each time, since a previous run leaves
        // it shrunk in the corner.
        Transform collectableItemTF = GetItemByEnum(collectableType);
        collectableItemTF.localPosition = Vector3.zero;
        collectableItemTF.localScale = Vector3.one;
        collectableItemTF.gameObject.SetActive(true);

        // Timeline: bounce up to scale 5 over 1 s, hold for 3 s, then shrink to 0.1 while moving
        // to local (-3, 1.5, 5) over 1 s. The background then fades out over 0.3 s, so
        // OnShowItemUIComplete fires after 5.3 s.
        Sequence collectableSequence = new Sequence(new SequenceParms().OnComplete(OnShowItemUIComplete) );
        collectableSequence.Append(HOTween.To(collectableItemTF, 1f, new TweenParms().Prop ("localScale", new Vector3(5, 5, 5)).Ease (EaseType.EaseOutBounce)) );
        collectableSequence.AppendInterval(3f);
        collectableSequence.Append(HOTween.To(collectableItemTF, 1f, new TweenParms().Prop ("localScale", new Vector3(0.1f, 0.1f, 0.1f)).Prop ("localPosition", new Vector3(-3.0f, 1.5f, 5)).Ease (EaseType.EaseInCirc)));
        collectableSequence.Append(HOTween.To(bgSprite, 0.3f, new TweenParms().Prop ("color", new Color(1, 1, 1, 0))));
        collectableSequence.Play();
    }
    
    /// <summary>
    /// Hides the display held in currentCollectableTF and broadcasts the remembered type before
    /// clearing it to NONE.
    /// </summary>
    private void OnShowItemUIComplete() {
        currentCollectableTF.gameObject.SetActive(false);
        Debug.Log ("OnShowItemUIComplete");
        Debug.Log ("Broadcasting: SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE");
        Messenger<eCollectableType>.Broadcast(Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE, currentCollectable);
        Debug.Log ("Broadcast Events.SCHOOL_COLLECTABLE_COLLECTED_SEQUENCE_COMPLETE");
        currentCollectable = eCollectableType.NONE;
        Debug.Log ("currentCollectable=NONE");
    }
	
	/// <summary>
	/// Maps a type to its display transform and also records it in currentCollectableTF; types with
	/// no case return null.
	/// </summary>
	private Transform GetItemByEnum(eCollectableType collectableType) {
		Transform itemTF = null;
		switch (collectableType) {
			case eCollectableType.INQUISITOR:
				itemTF = inquisitorItem;
				break;
			case eCollectableType.MIRROR:
				itemTF = mirrorItem;
				break;
			case eCollectableType.QUEEN:
				itemTF = queenItem;
				break;
			case eCollectableType.ROPE :
				itemTF = ropeItem;
				break;
			case eCollectableType.TULIP :
				itemTF = tulipItem;
				break;
			case eCollectableType.WHOOPIE :
				itemTF = whoopieItem;
				break;
			
			case eCollectableType.PART1 :
				itemTF = part1;
				break;
			case eCollectableType.PART2 :
				itemTF = part2;
				break;
			case eCollectableType.PART3 :
				itemTF = part3;
				break;
			case eCollectableType.PART4 :
				itemTF = part4;
				break;
			case eCollectableType.PART5 :
				itemTF = part5;
				break;
			case eCollectableType.PART6 :
				itemTF = part6;
				break;
				
			case eCollectableType.HOMEWORK1 :
				itemTF = homework1;
				break;
			case eCollectableType.HOMEWORK2 :
				itemTF = homework2;
				break;
			case eCollectableType.HOMEWORK3 :
				itemTF = homework3;
				break;
			case eCollectableType.HOMEWORK4 :
				itemTF = homework4;
				break;
			case eCollectableType.HOMEWORK5 :
				itemTF = homework5;
				break;
			case eCollectableType.HOMEWORK6 :
				itemTF = homework6;
				break;
		}
        currentCollectableTF = itemTF;
		return itemTF;
	}
	
	/// <summary>
	/// Six prank, six part and six homework types map to their group; anything else, such as NONE,
	/// falls back to PRANK.
	/// </summary>
	private eCollectableItemType GetItemTypeByEnum(eCollectableType collectableType) {
		eCollectableItemType itemTypeEnum = eCollectableItemType.PRANK;
		
		switch (collectableType) {
			case eCollectableType.INQUISITOR:
				itemTypeEnum = eCollectableItemType.PRANK;
				break;
			case eCollectableType.MIRROR:
				itemTypeEnum = eCollectableItemType.PRANK;
				break;
			case eCollectableType.QUEEN:
				itemTypeEnum = eCollectableItemType.PRANK;
				break;
			case eCollectableType.ROPE :
				itemTypeEnum = eCollectableItemType.PRANK;
				break;
			case eCollectableType.TULIP :
				itemTypeEnum = eCollectableItemType.PRANK;
				break;
			case eCollectableType.WHOOPIE :
				itemTypeEnum = eCollectableItemType.PRANK;
				break;
			
			case eCollectableType.PART1 :
				itemTypeEnum = eCollectableItemType.PART;
				break;
			case eCollectableType.PART2 :
				itemTypeEnum = eCollectableItemType.PART;
				break;
			case eCollectableType.PART3 :
				itemTypeEnum = eCollectableItemType.PART;
				break;
			case eCollectableType.PART4 :
				itemTypeEnum = eCollectableItemType.PART;
				break;
			case eCollectableType.PART5 :
				itemTypeEnum = eCollectableItemType.PART;
				break;
			case eCollectableType.PART6 :
				itemTypeEnum = eCollectableItemType.PART;
				break;
				
			case eCollectableType.HOMEWORK1 :
				itemTypeEnum = eCollectableItemType.HOMEWORK;
				break;
			case eCollectableType.HOMEWORK2 :
				itemTypeEnum = eCollectableItemType.HOMEWORK;
				break;
			case eCollectableType.HOMEWORK3 :
				itemTypeEnum = eCollectableItemType.HOMEWORK;
				break;
			case eCollectableType.HOMEWORK4 :
				itemTypeEnum = eCollectableItemType.HOMEWORK;
				break;
			case eCollectableType.HOMEWORK5 :
				itemTypeEnum = eCollectableItemType.HOMEWORK;
				break;
			case eCollectableType.HOMEWORK6 :
				itemTypeEnum = eCollectableItemType.HOMEWORK;
				break;
		}
		return itemTypeEnum;
	}
}
