/*
 * Turns touches or mouse clicks into room taps, row or column drags and flicks, and handles reset,
 * debug, back and menu keys. Pointer input runs only in Playing or PuzzleMode, and only while no
 * blocker is stored or a cancelable blocker is active. A press raycasts for a Room. While held,
 * the first axis whose world-space drag reaches dragThreshold locks the direction, fetches that
 * row or column from roomManager and moves its rooms through RowOffset or ColOffset. A release is
 * either a tap or ends the drag, and a block raised mid-drag tweens the offset back before ending
 * it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class InputManager : MonoBehaviour
{
	public enum Direction {None, Horizontal, Vertical, Left, Right, Up, Down}

  public RoomManager roomManager;
  
  /// <summary>
  /// World units, compared with the drag delta obtained through ScreenToWorldPoint.
  /// </summary>
  public float dragThreshold = 0.1f;
  /// <summary>
  /// Compared at release with the last per-frame change of the drag delta along the locked axis.
  /// </summary>
  public float flickThreshhold = 0.05f;

  public bool inputEnabled = true;

  /// <summary>
  /// Maps a blocker identifier to its message; input stays disabled while any entry remains.
  /// </summary>
  private Hashtable blockers = new Hashtable();

  /// <summary>
  /// While true, pressing a room raises CancelActionEvent instead of starting a drag.
  /// </summary>
  private bool cancelableBlockerActive;

  public bool logActiveInputBlockers;
  public ActiveBlockersLabel blockerLabel;
  public LoadingFader loadingFader;

  private GameEvents.GameState gameState;

  private bool isDragging = false;
  private bool isTouching = false;
  private Direction dragDirection = Direction.None;
  private Vector3 dragDelta;
  private Vector3 dragStart;
  private Vector3 mousePosStart;
  
  private Vector3 dragSpeed;
  private Vector3 lastDragDelta;
  
  private float posOffset;
  private RoomPos pos;
  
  private Vector2 positionOffset;

  private Room[] currRooms;
  private Room targetRoom;
  
  private void OnEnable ()
  {
    GameEvents.gameStateEvent += GameStateEventHandler;
    InputEvents.blockInputEvent += HandleBlockInputEvent;
  }
  
  private void OnDisable ()
  {
    GameEvents.gameStateEvent -= GameStateEventHandler;
    InputEvents.blockInputEvent -= HandleBlockInputEvent;
  }
  
  private void GameStateEventHandler (GameEvents.GameState state)
  {
    gameState = state;
  }
  
  void HandleBlockInputEvent (bool isBlocked, string identifier, string message)
  {

    // The identifier is compared in lower case, so any casing of "cancelableblocker" matches.
    if(identifier.ToLower() == "cancelableblocker")
    {
      cancelableBlockerActive = isBlocked;
    }

    if(logActiveInputBlockers)
    {
      Debug.LogWarning("BLocked input called " + isBlocked + " Identifier : " + identifier + " message : " + message);
    }

    if(isBlocked)
    {
      // Only an identifier that is not already blocking cancels the drag, so repeating a block
      // does not start another tween back.
      if(isDragging && blockers[identifier] == null)
      {
        CancelDrag();
      }
      isTouching = false;
      blockers[identifier] = message;
      inputEnabled = false;
    }
    else
    {
      // "all", in any casing, removes every blocker at once.
      if(identifier.ToLower() == "all")
      {
        blockers.Clear();
      }
      else if (blockers[identifier] != null)
      {
        blockers.Remove(identifier);
      }

      // Input returns only when the table is empty; with two blockers added and one released it
      // stays disabled.
      if(blockers.Count == 0)
      {
        inputEnabled = true;
      }
    }

    if(logActiveInputBlockers)
    {
      Debug.Log("Blockers active : " + blockers.Count);
    }

    if(blockerLabel != null) blockerLabel.UpdateLabel(blockers);
  }
  
  #region public interface  
  
  public float RowOffset
  {
    get{return positionOffset.x;}
    set
    {
      // Clamped to one room size either way, and every room of the dragged line gets the full
      // offset vector.
      positionOffset.x = Mathf.Clamp(value,-Room.roomSize,Room.roomSize);
      foreach(Room room in currRooms)
      {
        room.Move(positionOffset);
      }
    }
  }

  public float ColOffset
  {
    get{return positionOffset.y;}
    set
    {
      positionOffset.y = Mathf.Clamp(value,-Room.roomSize,Room.roomSize);
      foreach(Room room in currRooms)
      {
        room.Move(positionOffset);
      }
    }
  }
  
  public void updateFlickThreshold(float newValue)
  {
    flickThreshhold = newValue;
  }

  public Hashtable GetActiveBlockers ()
  {
  	return blockers;
  }

  #endregion
  
	private void Update ()
	{
    if(gameState == GameEvents.GameState.Playing || gameState == GameEvents.GameState.PuzzleMode)
    {
      if(inputEnabled || cancelableBlockerActive)
      {
        //Mouse is down / finger landed
        if(Input.touchCount > 0 && Input.GetTouch(0).phase ==  TouchPhase.Began || Input.GetMouseButtonDown(0))
        {
          // z of 3 is the camera distance ScreenToWorldPoint uses for the drag start.
          Vector3 pos = Input.touchCount > 0 ? new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 3f) : new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3f);
          Ray ray = Camera.main.ScreenPointToRay(pos);
          
          RaycastHit hit;
          if(Physics.Raycast(ray,out hit)){
            Room script = hit.transform.gameObject.GetComponent<Room>();
            if(script != null)
            {
              if(cancelableBlockerActive)
              {
                GameEvents.CancelActionEvent();
                return;
              }

              targetRoom = script;
              mousePosStart = pos;
              dragStart = Camera.main.ScreenToWorldPoint(pos);

              lastDragDelta = dragStart;
              dragSpeed = Vector3.zero;
              
              isTouching = true;
            
              StartDrag();
            }
          }
          else
          {
            // A press that hits nothing clears the target and any leftover offset.
            targetRoom = null;
            currRooms = null;
            positionOffset = Vector2.zero;
          }
        }
				// With a cancelable blocker active, release, drag and reset-key handling are all
				// skipped for this frame.
				if(cancelableBlockerActive)
				{
					return;
				}
        //Mouse is up / finger let go of the screen
        if(isTouching && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetMouseButtonUp(0))
        {
          isTouching = false;
          // A release before reaching the drag threshold is a tap, handled only in Playing.
          if(!isDragging && targetRoom != null && gameState == GameEvents.GameState.Playing)
          {
            bool foundCollectable = false;

            //Check if collectible if there is one
            if(targetRoom.hasCollectible)
            {
              Vector3 collectablePos = targetRoom.GetCollectiblePosition();
              // Giving both points the same z makes the distance ignore depth.
              collectablePos.z = mousePosStart.z;
              float distance = Vector3.Distance(mousePosStart,collectablePos);

              if(distance < 30)
              {
                // The room's colliders are turned off so the ray can reach the collectible, and
                // they are turned back on afterwards.
                targetRoom.SwitchColliders(false);
                Ray collectableRay = Camera.main.ScreenPointToRay(mousePosStart);
                RaycastHit collectableHit;
                if(Physics.Raycast(collectableRay,out collectableHit))
                {
                  if(collectableHit.collider.tag == "Collectible")
                  {
                    foundCollectable = true;
                    GameEvents.GameStateEvent(GameEvents.GameState.PuzzleMode);
                  }
                }
                targetRoom.SwitchColliders(true);
              }
            }

            //Regular tap
            if(!targetRoom.hasCharacter && !foundCollectable)
            {
              InputEvents.RoomClickedEvent(targetRoom);
            }
          }
          else
          {
            StopDrag();
          }
        }
        
        //Is draggin - Check thresholds
        if(isTouching)
        {
          Vector3 touchPos = Input.touchCount > 0 ? new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 3f) : new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3f);
          dragDelta = Camera.main.ScreenToWorldPoint(touchPos) - dragStart;
          
          // The per-frame change StopDrag uses to detect a flick.
          dragSpeed = dragDelta - lastDragDelta;
          
          pos = targetRoom.Position;
          
          // The horizontal test runs first, so if both axes pass in the same frame the drag locks
          // horizontally.
          if(Mathf.Abs(dragDelta.x) >= dragThreshold)
          {
            if(!isDragging)
            {
              isDragging = true;
              dragDirection = Direction.Horizontal;
              // The offset removes the threshold so movement starts from zero: with threshold 0.1
              // and delta.x 0.12, RowOffset becomes 0.02.
              posOffset = dragDelta.x > 0 ? -dragThreshold : dragThreshold; 
              currRooms = roomManager.GetRow(pos.row);
            }
          }
          
          if(Mathf.Abs(dragDelta.y) >= dragThreshold)
          {
            if(!isDragging)
            {
              isDragging = true;
              dragDirection = Direction.Vertical;
              posOffset = dragDelta.y > 0 ? -dragThreshold : dragThreshold; 
              currRooms = roomManager.GetColumn(pos.col);
            }
          }
          
          // The locked direction stays until StopDrag resets it.
          if(dragDirection == Direction.Horizontal)
          {
            RowOffset = dragDelta.x + posOffset;
          }
          else if (dragDirection == Direction.Vertical)
          {
            ColOffset = dragDelta.y + posOffset;
          }
          
          lastDragDelta = dragDelta;
        }

        // R resets the level and Shift+R unloads it.
        if(Input.GetKeyDown(KeyCode.R))
        {
          if(Input.GetKey(KeyCode.LeftShift))//Hard reset
          {
            SystemEvents.LevelUnloadEvent();
          }
          else
          {
            SystemEvents.LevelResetEvent();
          }
        }
      }
    }

    // These debug keys work in Playing even while input is blocked.
    if(gameState == GameEvents.GameState.Playing)
    {
      if(Input.GetKeyDown(KeyCode.N))
      {
        SystemEvents.NextLevelEvent();
      }

      if(Input.GetKeyDown(KeyCode.B))
      {
        SystemEvents.PreviouseLevelEvent();
      }

      if(Input.GetKeyDown(KeyCode.L))
      {
        blockerLabel.ToggleVisibility();
      }
    }

		// Outside Playing, Escape raises an event; during play it fades out and goes through the
		// loading scene.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			if(gameState != GameEvents.GameState.Playing)
			{
				GameEvents.EscapePressedEvent();
			}
			else
			{
				loadingFader.FadeIn(LoadLoadingSceen,true,.25f);
			}
		}

		if(Input.GetKeyUp(KeyCode.Menu))
		{
			if(gameState != GameEvents.GameState.Playing)
			{
				GameEvents.MenuPressedEvent();
			}
			else
			{
				loadingFader.FadeIn(LoadLoadingSceen,true,.25f);
			}
		}
	}

	private void LoadLoadingSceen ()
	{
		// Normal speed is restored before the scene change.
		Time.timeScale = 1;
		string sceneName = "MainMenu";
		
		// The loading scene is told to go back to the level pack scene unless the default levels
		// are in use.
		if(!LevelPackManager.isDefaultLevels)
		{
			sceneName = "LevelPackScene";
		}
		
		LoadingSceneManager.sceneToLoad = sceneName;
		UnityEngine.SceneManagement.SceneManager.LoadScene("LoadingScene");
	}
  
  #region drag handling  
  public void StartDrag()
  {
    if(isTouching)
    {
      // Arguments: target room, drag started, no flick.
      InputEvents.DragEvent(targetRoom,true,false);
    }
  }
    
  public void StopDrag()
  {
    if(isDragging)
    {
      isDragging = false;
      
      float curveMeasure = 0;
      bool flickSwitch = false;

      if(dragDirection == Direction.Horizontal)
      {
        curveMeasure = Mathf.Abs(dragSpeed.x);
      }
      else
      {
        curveMeasure = Mathf.Abs(dragSpeed.y);
      }
        
      // With threshold 0.05, a last-frame move of 0.07 along the drag axis counts as a flick.
      if(curveMeasure >= flickThreshhold)
      {
        flickSwitch = true;
      }
      
      InputEvents.DragEvent(targetRoom,false,flickSwitch);
      dragDirection = Direction.None;
    }
    //Reset values
    positionOffset = Vector2.zero;
    currRooms = null;
  }

  public void CancelDrag()
  {
    //Tween back
    if(dragDirection == Direction.Horizontal)
    {
      // Tweens the offset to zero over 0.2 seconds, then StopDrag reports the drag end while
      // isDragging is still set.
      DOTween.To(()=> {return RowOffset;},x=>{RowOffset = x;},0,.2f).SetEase(Ease.InOutCirc).OnComplete(StopDrag);
    }
    else if (dragDirection == Direction.Vertical)
    {
      DOTween.To(()=> {return ColOffset;},x=>{ColOffset = x;},0,.2f).SetEase(Ease.InOutCirc).OnComplete(StopDrag);
    }
  }
  #endregion
}
