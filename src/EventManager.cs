/*
 * A set of static event hubs that let unrelated game, input, menu, store, system and UI components
 * notify each other without holding references to one another. Each event is a static field paired
 * with a static raiser method of almost the same name, and the raiser invokes the event only when
 * it has at least one subscriber. Invocation is synchronous, so every handler runs on the caller's
 * thread before the raiser returns. The handlers run in the order they were added, and an
 * exception in one stops the handlers after it. Two raisers, GameStateEvent and UIStateEvent, also
 * store their value in Defines before notifying, so that shared field tracks the last state
 * raised. Because the events are static, a subscription outlives the subscriber object until it is
 * removed with -=.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Gameplay events: game state, triggers, moves, items, character and room movement, hints and menu
/// keys. No raiser here checks or changes its arguments apart from GameStateEvent's write to
/// Defines.
/// </summary>
public class GameEvents : MonoBehaviour
{

    
    // Game State Event
    //--------------------------------------------------------
    public static event GameStateEventHandler gameStateEvent;
    /// <summary>
    /// The handler receives the state passed to GameStateEvent, which by then has already been
    /// written to Defines.gameState.
    /// </summary>
    public delegate void GameStateEventHandler(GameState gameState);
    
    /// <summary>
    /// The values are numbered from 0 in declaration order: Playing is 0, Paused is 1 and
    /// PuzzleMode is 5. Inserting or reordering members changes the number of every member after
    /// it, which matters anywhere these values are cast to int or stored.
    /// </summary>
    public enum GameState
    {
        Playing,
        Paused,
        Cinematic,
        InResultScreen,
        EditMode,
        PuzzleMode,
    }
	
	/// <summary>
	/// The order here is deliberate: Defines.gameState is written before any handler runs. A
	/// handler that reads Defines.gameState therefore already sees the new state, and the write
	/// happens even when no one is subscribed.
	/// </summary>
	public static void GameStateEvent(GameState gameState)
	{
        Defines.gameState = gameState;
		// A C# event with no subscribers is null, and invoking it would throw
		// NullReferenceException; every raiser in this file uses the same guard.
		if (gameStateEvent != null)
			gameStateEvent (gameState);
	}



    // Proximity Trigger Event
    //--------------------------------------------------------
    public static event ProximityTriggerEventHandler proximityTriggerEvent;
    /// <summary>
    /// uniqueId defaults to -1 both here and on the raiser, so callers that omit it pass -1 to
    /// every handler.
    /// </summary>
    public delegate void ProximityTriggerEventHandler(ItemData.Type type, int itemId, int uniqueId = -1);

    /// <summary>
    /// The argument order is (type, itemId), the reverse of ItemAddedEvent's (itemId, type).
    /// Swapping two compatible arguments would compile without error, so match each raiser's order
    /// exactly.
    /// </summary>
    public static void ProximityTriggerEvent(ItemData.Type type, int itemId, int uniqueId = -1)
    {
        if (proximityTriggerEvent != null)
            proximityTriggerEvent(type, itemId, uniqueId);
    }


    // Button Trigger Event
    //--------------------------------------------------------
    public static event ButtonTriggerEventHandler buttonTriggerEvent;
    /// <summary>
    /// Passes a button id together with a WallData.State value unchanged. The raiser does not check
    /// that the id refers to an existing button.
    /// </summary>
    public delegate void ButtonTriggerEventHandler(int buttonId, WallData.State doorState);

    public static void ButtonTriggerEvent(int buttonId, WallData.State doorState)
    {
        if (buttonTriggerEvent != null)
            buttonTriggerEvent(buttonId, doorState);
    }


    // Clear Connections Event
    //--------------------------------------------------------
    public static event ClearConnectionsEventHandler clearConnectionsEvent;
    /// <summary>
    /// Clearing and rebuilding connections are two separate events. Raising one never raises the
    /// other, so a caller that needs both must raise each one.
    /// </summary>
    public delegate void ClearConnectionsEventHandler();
	
	public static void ClearConnectionsEvent()
	{
		if (clearConnectionsEvent != null)
			clearConnectionsEvent ();
	}


    // Rebuild Connections Event
    //--------------------------------------------------------
    public static event RebuildConnectionsEventHandler rebuildConnectionsEvent;
    public delegate void RebuildConnectionsEventHandler();

    public static void RebuildConnectionsEvent()
    {
        if (rebuildConnectionsEvent != null)
            rebuildConnectionsEvent();
    }

    // Exit Reached Event
    //--------------------------------------------------------
    public static event ExitReachedEventHandler exitReachedEvent;
    /// <summary>
    /// ExitReachedEvent and CharacterAtExitEvent are independent events with their own subscriber
    /// lists, and neither raiser invokes the other.
    /// </summary>
    public delegate void ExitReachedEventHandler();
	
	public static void ExitReachedEvent()
	{
		if (exitReachedEvent != null)
			exitReachedEvent ();
	}

    // Exit Swirl Added Event
    //--------------------------------------------------------
    public static event ExitSwirlAddedEventHandler exitSwirlAddedEvent;
    /// <summary>
    /// Takes no arguments, so handlers must find the swirl through their own references.
    /// </summary>
    public delegate void ExitSwirlAddedEventHandler();
	
	public static void ExitSwirlAddedEvent()
	{
		if (exitSwirlAddedEvent != null)
			exitSwirlAddedEvent ();
	}

    // Level Complete Event
    //--------------------------------------------------------
    public static event LevelCompleteEventHandler levelCompleteEvent;
    /// <summary>
    /// Raising LevelCompleteEvent does not raise any of the SystemEvents level events; any
    /// follow-up is up to its handlers.
    /// </summary>
    public delegate void LevelCompleteEventHandler();

    public static void LevelCompleteEvent()
    {
        if (levelCompleteEvent != null)
            levelCompleteEvent();
    }


    // Register Move Event
    //--------------------------------------------------------
    public static event RegisterMoveEventHandler registerMoveEvent;
    /// <summary>
    /// Both flags default to false. The argument order (reset, atExit) is the reverse of
    /// OnMovesUpdatedEvent's (moves, atExit, reset).
    /// </summary>
    public delegate void RegisterMoveEventHandler(bool reset = false, bool atExit = false);
	
	/// <summary>
	/// A call with no arguments sends reset = false and atExit = false to every handler.
	/// </summary>
	public static void RegisterMoveEvent(bool reset = false, bool atExit = false)
	{
        if (registerMoveEvent != null)
			registerMoveEvent (reset, atExit);
	}


    // Undo Move Event
    //--------------------------------------------------------
    public static event UndoMoveEventHandler undoMoveEvent;
	/// <summary>
	/// Carries no data; handlers decide for themselves which move to undo.
	/// </summary>
	public delegate void UndoMoveEventHandler();
	
	public static void UndoMoveEvent()
	{
		if (undoMoveEvent != null)
			undoMoveEvent ();
	}

    // Add Moves Event
    //--------------------------------------------------------
    public static event AddMovesEventHandler addMovesEvent;
    /// <summary>
    /// The count is forwarded as given, whether zero, negative or large; no bound is checked here.
    /// </summary>
    public delegate void AddMovesEventHandler(int moves);
	
	public static void AddMovesEvent(int moves)
	{
		if (addMovesEvent != null)
			addMovesEvent(moves);
	}


    // Item Added Event
    //--------------------------------------------------------
    public static event ItemAddedEventHandler itemAddedEvent;
    /// <summary>
    /// The order here is (itemId, type).
    /// </summary>
    public delegate void ItemAddedEventHandler(int itemId, ItemData.Type type);
	
	public static void ItemAddedEvent(int itemId, ItemData.Type type)
	{
        if (itemAddedEvent != null)
			itemAddedEvent (itemId, type);
	}


    // All Items Added Event
    //--------------------------------------------------------
    public static event AllItemsAddedEventHandler allItemsAddedEvent;
    /// <summary>
    /// No count is kept here; whoever raises this event is responsible for knowing when every item
    /// has been added.
    /// </summary>
    public delegate void AllItemsAddedEventHandler();
	
	public static void AllItemsAddedEvent()
	{
		if (allItemsAddedEvent != null)
			allItemsAddedEvent ();
	}


    // Item Pickup Event
    //--------------------------------------------------------
    public static event ItemPickupEventHandler itemPickupEvent;
    /// <summary>
    /// canceled defaults to false, so a call without it reports a completed pickup. Pass true
    /// explicitly to signal a cancelled one.
    /// </summary>
    public delegate void ItemPickupEventHandler(int itemId, ItemData.Type type, bool canceled = false);
	
	public static void ItemPickupEvent(int itemId, ItemData.Type type, bool canceled = false)
    {
        if (itemPickupEvent != null)
            itemPickupEvent(itemId, type, canceled);
	}

    // Character Spawn Event
    //--------------------------------------------------------
    public static event CharacterSpawnEventHandler characterSpawnEvent;
    /// <summary>
    /// Receives the Room reference as given; a null room reaches the handlers as null.
    /// </summary>
    public delegate void CharacterSpawnEventHandler(Room room);
	
	public static void CharacterSpawnEvent(Room room)
	{
		if (characterSpawnEvent != null)
			characterSpawnEvent (room);
	}


    // Character Move Event
    //--------------------------------------------------------
    public static event OnCharacterMoveEventHandler onCharacterMoveEvent;
	/// <summary>
	/// Move and move-complete are two events. Handlers that must act only after the motion finishes
	/// should subscribe to OnCharacterMoveCompleteEvent instead.
	/// </summary>
	public delegate void OnCharacterMoveEventHandler(Room room);
	
	public static void OnCharacterMoveEvent(Room room)
	{
		if (onCharacterMoveEvent != null)
			onCharacterMoveEvent (room);
	}


    // Character Move Complete Event
    //--------------------------------------------------------
    public static event OnCharacterMoveCompleteEventHandler onCharacterMoveCompleteEvent;
   	/// <summary>
   	/// Same (Room room) signature as the move event, but a separate subscriber list.
   	/// </summary>
   	public delegate void OnCharacterMoveCompleteEventHandler(Room room);
	
	public static void OnCharacterMoveCompleteEvent(Room room)
	{
		if (onCharacterMoveCompleteEvent != null)
			onCharacterMoveCompleteEvent (room);
	}


    // Path Found Event
    //--------------------------------------------------------
    public static event OnPathFoundEventHandler onPathFoundEvent;
    /// <summary>
    /// Carries two rooms, with the start room first and the target room second.
    /// </summary>
    public delegate void OnPathFoundEventHandler(Room fromRoom, Room toRoom);

    public static void OnPathFoundEvent(Room fromRoom, Room toRoom)
    {
        if (onPathFoundEvent != null)
            onPathFoundEvent(fromRoom, toRoom);
    }


    // Room Move Event
    //--------------------------------------------------------
    public static event OnRoomMoveEventHandler onRoomMoveEvent;
    /// <summary>
    /// wrap defaults to false here and on the raiser, so callers that omit it report an ordinary,
    /// non-wrapping move.
    /// </summary>
    public delegate void OnRoomMoveEventHandler(Room room, bool wrap = false);


    public static void OnRoomMoveEvent(Room room, bool wrap = false)
	{
		if (onRoomMoveEvent != null)
            onRoomMoveEvent(room, wrap);
	}


    // Room Will Wrap Event
    //--------------------------------------------------------
    public static event OnRoomWillWrapEventHandler onRoomWillWrapEvent;
    /// <summary>
    /// Takes no arguments. Handlers that need the wrapping room must get it from OnRoomMoveEvent or
    /// their own state.
    /// </summary>
    public delegate void OnRoomWillWrapEventHandler();
	
	public static void OnRoomWillWrapEvent()
	{
		if (onRoomWillWrapEvent != null)
			onRoomWillWrapEvent ();
	}


    // Room Got New Pos Event
    //--------------------------------------------------------
    public static event OnRoomGotNewPosEventHandler onRoomGotNewPosEvent;
    /// <summary>
    /// Pairs a room with a RoomPos value. Nothing here ties the position to the room's current one;
    /// the caller supplies both.
    /// </summary>
    public delegate void OnRoomGotNewPosEventHandler(Room room, RoomPos pos);
	
	public static void OnRoomGotNewPosEvent(Room room, RoomPos pos)
	{
		if (onRoomGotNewPosEvent != null)
			onRoomGotNewPosEvent (room, pos);
	}


    // Col Moved Event
    //--------------------------------------------------------
    public static event OnColMovedEventHandler onColMovedEvent;
    /// <summary>
    /// col is a column index and direction is an InputManager.Direction; neither is range-checked
    /// before it reaches the handlers.
    /// </summary>
    public delegate void OnColMovedEventHandler(int col, InputManager.Direction direction);
	
	public static void OnColMovedEvent(int col, InputManager.Direction direction)
	{
		if (onColMovedEvent != null)
			onColMovedEvent (col, direction);
	}


    // Row Moved Event
    //--------------------------------------------------------
    public static event OnRowMovedEventHandler onRowMovedEvent;
    /// <summary>
    /// The row counterpart of OnColMovedEvent, with the same argument rules and its own subscriber
    /// list.
    /// </summary>
    public delegate void OnRowMovedEventHandler(int row, InputManager.Direction direction);
	
	public static void OnRowMovedEvent(int row, InputManager.Direction direction)
	{
		if (onRowMovedEvent != null)
			onRowMovedEvent (row, direction);
	}


    // Moves Updated Event
    //--------------------------------------------------------
    public static event OnMovesUpdatedEventHandler onMovesUpdatedEvent;
    /// <summary>
    /// The order here is (moves, atExit, reset). Both flags default to false.
    /// </summary>
    public delegate void OnMovesUpdatedEventHandler(int moves, bool atExit = false, bool reset = false);

    public static void OnMovesUpdatedEvent(int moves, bool atExit = false, bool reset = false)
    {
        if (onMovesUpdatedEvent != null)
            onMovesUpdatedEvent(moves, atExit, reset);
    }

    // Character At Exit Event
    //--------------------------------------------------------
    public static event CharacterAtExitEventHandler characterAtExitEvent;
    /// <summary>
    /// Carries no data. It is separate from ExitReachedEvent, with its own subscribers.
    /// </summary>
    public delegate void CharacterAtExitEventHandler();
	
	public static void CharacterAtExitEvent()
	{
		if (characterAtExitEvent != null)
			characterAtExitEvent ();
	}

    // All Rooms Shown Event
    //--------------------------------------------------------
    public static event OnAllRoomsShownEventHandler onAllRoomsShownEvent;
    /// <summary>
    /// Carries no data; it is raised by whatever code determines that every room is visible.
    /// </summary>
    public delegate void OnAllRoomsShownEventHandler();

    public static void OnAllRoomsShownEvent()
    {
        if (onAllRoomsShownEvent != null)
            onAllRoomsShownEvent();
    }

    // Editor Property Event
    //--------------------------------------------------------
    public static event EditorPropertyEventHandler editorPropertyEvent;
    /// <summary>
    /// show is passed straight through; the raiser keeps no record of whether the editor properties
    /// are currently shown.
    /// </summary>
    public delegate void EditorPropertyEventHandler(bool show);
	
	public static void EditorPropertyEvent(bool show)
	{
		if (editorPropertyEvent != null)
			editorPropertyEvent (show);
	}

    // Saving Event
    //--------------------------------------------------------
    public static event SaveLevelEventHandler saveLevelEventHandler;
    /// <summary>
    /// The event field is named saveLevelEventHandler, not saveLevelEvent, so subscribers attach
    /// with saveLevelEventHandler += ... This is also a different event from
    /// SystemEvents.SaveLevelDataEvent.
    /// </summary>
    public delegate void SaveLevelEventHandler();

    public static void SaveLevelEvent()
    {
        if (saveLevelEventHandler != null)
            saveLevelEventHandler();
    }    

    // Trigger Character Sway Event
    //--------------------------------------------------------
    //--------------------------------------------------------
    public static event TriggerCharacterSwayEventHandler triggerCharacterSwayEventHandler;
    /// <summary>
    /// The offset is forwarded unchanged, so handlers decide its units and scale.
    /// </summary>
    public delegate void TriggerCharacterSwayEventHandler(Vector2 offset);

    public static void TriggerCharacterSwayEvent(Vector2 offset)
    {
        if (triggerCharacterSwayEventHandler != null)
            triggerCharacterSwayEventHandler(offset);
    }

    // Trigger Character Wrap Event
    //--------------------------------------------------------
    //--------------------------------------------------------
    public static event TriggerCharacterWrapEventHandler triggerCharacterWrapEventHandler;
    /// <summary>
    /// As with the sway event, the field carries the Handler suffix, so subscribers attach to
    /// triggerCharacterWrapEventHandler.
    /// </summary>
    public delegate void TriggerCharacterWrapEventHandler();

    public static void TriggerCharacterWrapEvent()
    {
        if (triggerCharacterWrapEventHandler != null)
            triggerCharacterWrapEventHandler();
    }

    /// <summary>
    /// The field name ends in Handler; subscribers attach to enablePonyTailEventHandler.
    /// </summary>
    public static event EnablePonyTailEventHandler enablePonyTailEventHandler;
    /// <summary>
    /// enabled defaults to true, so EnablePonyTailEvent() with no argument sends true. Pass false
    /// explicitly to disable.
    /// </summary>
    public delegate void EnablePonyTailEventHandler(bool enabled = true);

    public static void EnablePonyTailEvent(bool enabled = true)
    {
        if (enablePonyTailEventHandler != null)
            enablePonyTailEventHandler(enabled);
    }

    // Hint Update Event
    //--------------------------------------------------------
    public static event HintUpdateEventHandler hintUpdateEvent;
    /// <summary>
    /// Sends the total number of hints, not a change, so handlers can overwrite their value rather
    /// than add to it.
    /// </summary>
    public delegate void HintUpdateEventHandler(int totalHints);

    public static void HintUpdateEvent(int totalHints)
    {
        if (hintUpdateEvent != null)
            hintUpdateEvent(totalHints);
    }

    // Cancel Action Event
    //--------------------------------------------------------
    public static event CancelActionEventHandler cancelActionEvent;
    public delegate void CancelActionEventHandler();

    /// <summary>
    /// Carries no data; each handler decides for itself what it cancels.
    /// </summary>
    public static void CancelActionEvent()
    {
        if (cancelActionEvent != null)
            cancelActionEvent();
    }

    // Escape Pressed Event
    //--------------------------------------------------------
    public static event EscapePressedEventHandler escapePressedEvent;
    public delegate void EscapePressedEventHandler();

    /// <summary>
    /// The escape and menu keys are two separate events. A handler that should react to both must
    /// subscribe to each one.
    /// </summary>
    public static void EscapePressedEvent()
    {
        if (escapePressedEvent != null)
            escapePressedEvent();
    }


    // Menu Pressed Event
    //--------------------------------------------------------
    public static event MenuPressedEventHandler menuPressedEvent;
    public delegate void MenuPressedEventHandler();

    public static void MenuPressedEvent()
    {
        if (menuPressedEvent != null)
            menuPressedEvent();
    }

    // Game Service Connection Event
    //--------------------------------------------------------
    public static event GameServiceConnectionEventHandler gameServiceConnectionEvent;
    /// <summary>
    /// Different from SystemEvents.CloudServiceConnectionEvent; each has its own subscribers.
    /// </summary>
    public delegate void GameServiceConnectionEventHandler(bool connected);

    public static void GameServiceConnectionEvent(bool connected)
    {
        if (gameServiceConnectionEvent != null)
            gameServiceConnectionEvent(connected);
    }


}

/// <summary>
/// Input-level events for dragging, clicking and undoing rooms and character moves, plus an
/// input-blocking signal.
/// </summary>
public class InputEvents : MonoBehaviour
{
    // Drag Event
    public static event DragEventHandler dragEvent;
    /// <summary>
    /// isDragging and flicked both default to false, so DragEvent(room) with no flags reports a
    /// drag that is neither in progress nor a flick.
    /// </summary>
    public delegate void DragEventHandler(Room target, bool isDragging = false, bool flicked = false);
    
    public static void DragEvent(Room target, bool isDragging = false, bool flicked = false)
    {
        if (dragEvent != null)
            dragEvent(target, isDragging, flicked);
    }

    // Undo Drag Event
    public static event UndoDragEventHandler undoDragEvent;
    /// <summary>
    /// No target is passed, unlike DragEvent.
    /// </summary>
    public delegate void UndoDragEventHandler();
	
	public static void UndoDragEvent()
	{
		if (undoDragEvent != null)
			undoDragEvent ();
	}

    // Clicked Event
    public static event RoomClickedEventHandler roomClickedEvent;
    /// <summary>
    /// Receives the Room that was clicked; a null room reaches the handlers as null.
    /// </summary>
    public delegate void RoomClickedEventHandler(Room room);
	
	public static void RoomClickedEvent(Room room)
	{
		if (roomClickedEvent != null)
			roomClickedEvent (room);
	}


    // Undo Character Move Event
    public static event UndoCharacterMoveEventHandler undoCharacterMoveEvent;
    /// <summary>
    /// Unlike GameEvents.UndoMoveEvent, this one carries the room involved.
    /// </summary>
    public delegate void UndoCharacterMoveEventHandler(Room room);
    
    public static void UndoCharacterMoveEvent(Room room)
    {
        if (undoCharacterMoveEvent != null)
            undoCharacterMoveEvent(room);
    }

        // Block Input Event
    public static event BlockInputEventHandler blockInputEvent;
    /// <summary>
    /// The delegate itself has no default for identifier, but the raiser below does. A call such as
    /// BlockInputEvent(true) sends isBlocked = true, identifier "none" and message "none".
    /// </summary>
    public delegate void BlockInputEventHandler(bool isBlocked, string identifier, string message = "none");
    
    /// <summary>
    /// This event is separate from MainMenuEvents.BlockInputEvent with the same signature. Raising
    /// one never notifies the other's subscribers.
    /// </summary>
    public static void BlockInputEvent(bool isBlocked, string identifier = "none", string message = "none")
    {
        if (blockInputEvent != null)
            blockInputEvent(isBlocked, identifier, message);
    }
}

/// <summary>
/// Main menu events: menu state changes, camera fades and zoom, level selection, navigation, input
/// blocking and muting.
/// </summary>
public class MainMenuEvents : MonoBehaviour
{
        // MainMenu State Event
    //--------------------------------------------------------
    public static event MainMenuStateEventHandler mainMenuStateEvent;
    /// <summary>
    /// time defaults to 0 and data to null, so handlers must allow a null Hashtable.
    /// </summary>
    public delegate void MainMenuStateEventHandler(MainMenuState state, float time = 0, Hashtable data = null);

    /// <summary>
    /// The values are numbered 0 to 4 in declaration order, from headPhonesScreen = 0 to None = 4.
    /// Reordering them changes those numbers.
    /// </summary>
    public enum MainMenuState
    {
        headPhonesScreen,
        PressStart,
        ChapterSelect,
        LevelSelect,
        None,        
    }

    /// <summary>
    /// Unlike GameStateEvent, this raiser stores the state nowhere; only the handlers see it.
    /// </summary>
    public static void MainMenuStateEvent(MainMenuState state, float time = 0, Hashtable data = null)
    {
        if (mainMenuStateEvent != null)
            mainMenuStateEvent(state, time, data);
    }

    // AllLevelsBuilt Event
    //--------------------------------------------------------
    public static event AllLevelsBuiltEventHandler allLevelsBuiltEvent;
    public delegate void AllLevelsBuiltEventHandler();

    /// <summary>
    /// Carries no data; it is up to the caller to raise it once building is finished.
    /// </summary>
    public static void AllLevelsBuiltEvent()
    {
        if (allLevelsBuiltEvent != null)
            allLevelsBuiltEvent();
    }


    // Clear Plate Colliders Event
    //--------------------------------------------------------
    public static event ClearPlateCollidersEventHandler clearPlateCollidersEvent;
    public delegate void ClearPlateCollidersEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void ClearPlateCollidersEvent()
    {
        if (clearPlateCollidersEvent != null)
            clearPlateCollidersEvent();
    }

    // Merge Meshes Event
    //--------------------------------------------------------
    public static event MergeMeshesEventHandler mergeMeshesEvent;
    public delegate void MergeMeshesEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void MergeMeshesEvent()
    {
        if (mergeMeshesEvent != null)
            mergeMeshesEvent();
    }

    // Update WorldScale Event
    //--------------------------------------------------------
    public static event UpdateWorldScalePlaneEventHandler updateWorldScalePlaneEvent;
    public delegate void UpdateWorldScalePlaneEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void UpdateWorldScalePlaneEvent()
    {
        if (updateWorldScalePlaneEvent != null)
            updateWorldScalePlaneEvent();
    }

    // Update Fade Camera Event
    //--------------------------------------------------------
    public static event UpdateCameraFadeEventHandler updateCameraFadeEvent;
    /// <summary>
    /// time defaults to 0.8 when the caller leaves it out.
    /// </summary>
    public delegate void UpdateCameraFadeEventHandler(float targetValue, float time = 0.8f);

    /// <summary>
    /// The raiser's name swaps two words relative to its event: the raiser is UpdateFadeCameraEvent
    /// while the event is updateCameraFadeEvent. Subscribers must use the event's name.
    /// </summary>
    public static void UpdateFadeCameraEvent(float targetValue, float time = 0.8f)
    {
        if (updateCameraFadeEvent != null)
            updateCameraFadeEvent(targetValue, time);
    }

    // Update Solid Fade Event
    //--------------------------------------------------------
    //--------------------------------------------------------
    public static event UpdateCameraSolidFadeEventHandler updateCameraSolidFadeEvent;
    /// <summary>
    /// Takes a start colour and an end colour, with time defaulting to 0.8.
    /// </summary>
    public delegate void UpdateCameraSolidFadeEventHandler(Color startColor, Color endColor, float time = 0.8f);

    public static void UpdateCameraSolidFadeEvent(Color startColor, Color endColor, float time = 0.8f)
    {
        if (updateCameraSolidFadeEvent != null)
            updateCameraSolidFadeEvent(startColor, endColor, time);
    }

    // Zoom Camera In Start Screen Event
    //--------------------------------------------------------
    //--------------------------------------------------------
    public static event ZoomCameraInStartScreenEventHandler zoomCameraInStartScreenEvent;
    /// <summary>
    /// time defaults to 10 here, which is much longer than the 0.8 default used by the fade and
    /// transition events.
    /// </summary>
    public delegate void ZoomCameraInStartScreenEventHandler(float time = 10f);

    public static void ZoomCameraInStartScreenEvent(float time = 10f)
    {
        if (zoomCameraInStartScreenEvent != null)
            zoomCameraInStartScreenEvent(time);
    }

    // TransitionToLoadingScreen Event
    //--------------------------------------------------------
    //--------------------------------------------------------
    public static event TransitionToLoadingScreenEventHandler transitionToLoadingScreenEvent;
    public delegate void TransitionToLoadingScreenEventHandler(float time = 0.8f);

    /// <summary>
    /// time defaults to 0.8 and is forwarded unchanged.
    /// </summary>
    public static void TransitionToLoadingScreenEvent(float time = 0.8f)
    {
        if (transitionToLoadingScreenEvent != null)
            transitionToLoadingScreenEvent(time);
    }

    // Level Clicked Event
    public static event LevelClickedEventHandler levelClickedEvent;
    /// <summary>
    /// Sends three indices: the overall index, the index within the chapter and the chapter. The
    /// raiser does not check that they agree; for example, it will forward (5, 2, 1) as given.
    /// </summary>
    public delegate void LevelClickedEventHandler(int index, int indexInChapter, int chapter);

    public static void LevelClickedEvent(int index, int indexInChapter, int chapter)
    {
        if (levelClickedEvent != null)
            levelClickedEvent(index, indexInChapter, chapter);
    }

    // Navigation Moved Event
    public static event NavigationMovedEventHandler navigationMovedEvent;
    public delegate void NavigationMovedEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void NavigationMovedEvent()
    {
        if (navigationMovedEvent != null)
            navigationMovedEvent();
    }

    // UiInteraction Event
    public static event UiInteractionEventHandler uiInteractionEvent;
    public delegate void UiInteractionEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void UiInteractionEvent()
    {
        if (uiInteractionEvent != null)
            uiInteractionEvent();
    }

    // BlockInput Event
    public static event BlockInputEventHandler blockInputEvent;
    /// <summary>
    /// This is the main menu's own input-block event, separate from InputEvents.BlockInputEvent,
    /// with the same defaults of "none" for identifier and message.
    /// </summary>
    public delegate void BlockInputEventHandler(bool isBlocked, string identifier, string message = "none");

    public static void BlockInputEvent(bool isBlocked, string identifier = "none", string message = "none")
    {
        if (blockInputEvent != null)
            blockInputEvent(isBlocked, identifier, message);
    }


    // block navigation events
    public static event NavigationEnabledEventHandler navigationEnabledEvent;
    /// <summary>
    /// enabled is passed straight through; no current value is stored here.
    /// </summary>
    public delegate void NavigationEnabledEventHandler(bool enabled);

    public static void NavigationEnabledEvent(bool enabled)
    {
        if (navigationEnabledEvent != null)
            navigationEnabledEvent(enabled);
    }

    // Mute Music Event
    public static event MuteMusicEventHandler muteMusicEvent;
    /// <summary>
    /// The music and sound-effect mute events are separate from each other and from
    /// SystemEvents.MuteEvent.
    /// </summary>
    public delegate void MuteMusicEventHandler(bool mute);

    public static void MuteMusicEvent(bool mute)
    {
        if (muteMusicEvent != null)
            muteMusicEvent(mute);
    }

    // MuteSFX Event
    public static event MuteSFXEventHandler muteSFXEvent;
    public delegate void MuteSFXEventHandler(bool mute);

    /// <summary>
    /// mute is forwarded as given, whether true or false.
    /// </summary>
    public static void MuteSFXEvent(bool mute)
    {
        if (muteSFXEvent != null)
            muteSFXEvent(mute);
    }
}
/// <summary>
/// Purchase flow notifications with no arguments; nothing here enforces the order in which start,
/// complete and ended are raised.
/// </summary>
public class StoreEvents : MonoBehaviour
{
    // PurchaseStarted Event
    public static event StartPurchaseEventHandler startPurchaseEvent;
    public delegate void StartPurchaseEventHandler();
	
	public static void StartPurchaseEvent()
	{
		if (startPurchaseEvent != null)
			startPurchaseEvent ();
	}
	
    // PurchaseComplete Event
    public static event PurchaseCompleteEventHandler purchaseCompleteEvent;
    public delegate void PurchaseCompleteEventHandler();
	
	public static void PurchaseCompleteEvent()
	{
		if (purchaseCompleteEvent != null)
			purchaseCompleteEvent ();
	}

    // PurchaseEnded Event
    public static event PurchaseEndedEventHandler purchaseEndedEvent;
    public delegate void PurchaseEndedEventHandler();
	
	public static void PurchaseEndedEvent()
	{
		if (purchaseEndedEvent != null)
			purchaseEndedEvent ();
	}
}

/// <summary>
/// System events: level loading and navigation, analytics and save requests, device orientation,
/// audio, quality, debug modes, language and service connections.
/// </summary>
public class SystemEvents : MonoBehaviour
{
    // Level Load Event
    public static event LevelLoadEventHandler levelLoadEvent;
    /// <summary>
    /// The values run from Started = 0 to Created = 3 in declaration order, and handlers receive
    /// the kind of load step through this value.
    /// </summary>
    public enum LevelLoadEventType
    {
        Started,
        Completed,
        Failed,
        Created
    }
    /// <summary>
    /// name is optional. The raiser uses the same default, so a call that leaves it out passes that
    /// default on.
    /// </summary>
    public delegate void LevelLoadEventHandler(LevelLoadEventType type, string name = "");
    
    public static void LevelLoadEvent(LevelLoadEventType type, string name = "")
    {
        if (levelLoadEvent != null)
            levelLoadEvent(type, name);
    }

    // Level Unload Event
    public static event LevelUnloadEventHandler levelUnloadEvent;
    public delegate void LevelUnloadEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void LevelUnloadEvent()
    {
        if (levelUnloadEvent != null)
            levelUnloadEvent();
    }

    // Level Reset Event
    public static event LevelResetEventHandler levelResetEvent;
    public delegate void LevelResetEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void LevelResetEvent()
    {
        if (levelResetEvent != null)
            levelResetEvent();
    }

    // Next Level Event
    public static event NextLevelEventHandler nextLevelEvent;
    public delegate void NextLevelEventHandler();

    /// <summary>
    /// Next and previous level are separate events with separate subscribers.
    /// </summary>
    public static void NextLevelEvent()
    {
        if (nextLevelEvent != null)
            nextLevelEvent();
    }

    // Previous Level Event
    public static event PreviouseLevelEventHandler previouseLevelEvent;
    public delegate void PreviouseLevelEventHandler();

    /// <summary>
    /// The method and event names are spelled Previouse, so subscribers attach to
    /// previouseLevelEvent.
    /// </summary>
    public static void PreviouseLevelEvent()
    {
        if (previouseLevelEvent != null)
            previouseLevelEvent();
    }

    // Load Level Event
    public static event LoadLevelEventHandler loadLevelEvent;
    public delegate void LoadLevelEventHandler(int chapter, int level);

    /// <summary>
    /// chapter and level are forwarded as given, with no range check.
    /// </summary>
    public static void LoadLevelEvent(int chapter, int level)
    {
        if (loadLevelEvent != null)
            loadLevelEvent(chapter, level);
    }

    // Send Analytics Data Event
    public static event SendAnalyticsDataEventHandler sendAnalyticsDataEvent;
    public delegate void SendAnalyticsDataEventHandler();

    /// <summary>
    /// Carries no data; handlers gather whatever they send themselves.
    /// </summary>
    public static void SendAnalyticsDataEvent()
    {
        if (sendAnalyticsDataEvent != null)
            sendAnalyticsDataEvent();
    }

    // Save Level Data Event
    public static event SaveLevelDataEventHandler saveLevelDataEvent;
    public delegate void SaveLevelDataEventHandler();

    /// <summary>
    /// Different from GameEvents.SaveLevelEvent; raising either one does not raise the other.
    /// </summary>
    public static void SaveLevelDataEvent()
    {
        if (saveLevelDataEvent != null)
            saveLevelDataEvent();
    }

    // Save Replay Data Event
    public static event SaveReplayDataEventHandler saveReplayDataEvent;
    public delegate void SaveReplayDataEventHandler();

    /// <summary>
    /// Carries no data.
    /// </summary>
    public static void SaveReplayDataEvent()
    {
        if (saveReplayDataEvent != null)
            saveReplayDataEvent();
    }

    // Orientation Change Event
    public static event OrientationChangeEventHandler orientationChangeEvent;
    public delegate void OrientationChangeEventHandler(DeviceOrientation orientation);

    /// <summary>
    /// Forwards a UnityEngine.DeviceOrientation value unchanged, so any of its members can arrive,
    /// including face-up and face-down values.
    /// </summary>
    public static void OrientationChangeEvent(DeviceOrientation orientation)
    {
        if (orientationChangeEvent != null)
            orientationChangeEvent(orientation);
    }
	
    // Music Volume Change Event
    public static event MusicVolumeChangeEventHandler musicVolumeChangeEvent;
    public delegate void MusicVolumeChangeEventHandler(float volume);
    
    /// <summary>
    /// The volume is forwarded unclamped; the raiser does not limit it to any range.
    /// </summary>
    public static void MusicVolumeChangeEvent(float volume)
    {
        if (musicVolumeChangeEvent != null)
            musicVolumeChangeEvent(volume);
    }


    // Effect Volume Change Event
    public static event EffectsVolumeChangeEventHandler effectsVolumeChangeEvent;
    public delegate void EffectsVolumeChangeEventHandler(float volume);
    
    /// <summary>
    /// Like the music volume event, it forwards the value without clamping.
    /// </summary>
    public static void EffectsVolumeChangeEvent(float volume)
    {
        if (effectsVolumeChangeEvent != null)
            effectsVolumeChangeEvent(volume);
    }


    // Mute Event
    public static event MuteEventHandler muteEvent;
    /// <summary>
    /// Both parameters have defaults, so MuteEvent() with no arguments sends mute = false for
    /// SoundManager.AudioType.all, which is an unmute of everything rather than a mute.
    /// </summary>
    public delegate void MuteEventHandler(bool mute = false, SoundManager.AudioType audioType = SoundManager.AudioType.all);
    
    public static void MuteEvent(bool mute = false, SoundManager.AudioType audioType = SoundManager.AudioType.all)
    {
        if (muteEvent != null)
            muteEvent(mute, audioType);
    }
	
	
    // Quality Event
    public static event QualityEventHandler qualityEvent;
    public delegate void QualityEventHandler(bool highQuality = false);
    
    /// <summary>
    /// highQuality defaults to false, so QualityEvent() with no argument requests the low-quality
    /// setting.
    /// </summary>
    public static void QualityEvent(bool highQuality = false)
    {
        if (qualityEvent != null)
            qualityEvent(highQuality);
    }

    // Debug Mode Changed
    //--------------------------------------------------------
    public static event DebugModeChangedEventHandler debugModeChangedEvent;
    public delegate void DebugModeChangedEventHandler(Defines.debugTypes type, bool enabled);

    /// <summary>
    /// Sends which debug type changed and whether it is now on; other types are not mentioned.
    /// </summary>
    public static void DebugModeChangedEvent(Defines.debugTypes type, bool enabled)
    {
        if (debugModeChangedEvent != null)
            debugModeChangedEvent(type, enabled);
    }

    // Change Language Event
    public static event ChangeLanguageEventHandler changeLanguageEvent;
    public delegate void ChangeLanguageEventHandler(string language);

    /// <summary>
    /// Asking for a language change and announcing that the language has changed are separate
    /// events. This raiser does not raise LanguageChangedEvent.
    /// </summary>
    public static void ChangeLanguageEvent(string language)
    {
        if (changeLanguageEvent != null)
            changeLanguageEvent(language);
    }

    // Language Changed Event
    public static event LanguageChangedEventHandler languageChangedEvent;
    public delegate void LanguageChangedEventHandler();

    /// <summary>
    /// Carries no data, so handlers read the current language from their own source.
    /// </summary>
    public static void LanguageChangedEvent()
    {
        if (languageChangedEvent != null)
            languageChangedEvent();
    }

	// In App Purchase Event
    public static event PurchaseSystemEventHandler purchaseSystemEvent;
    public delegate void PurchaseSystemEventHandler(bool ready);

	/// <summary>
	/// ready is forwarded unchanged, so a value of false also reaches the handlers.
	/// </summary>
	public static void PurchaseSystemEvent(bool ready)
    {
        if (purchaseSystemEvent != null)
            purchaseSystemEvent(ready);
    }

    // Cloud Service Connection Event
    public static event CloudServiceConnectionEventHandler cloudServiceConnectionEvent;
    public delegate void CloudServiceConnectionEventHandler(bool connected);

    /// <summary>
    /// A separate event from GameEvents.GameServiceConnectionEvent.
    /// </summary>
    public static void CloudServiceConnectionEvent(bool connected)
    {
        if (cloudServiceConnectionEvent != null)
            cloudServiceConnectionEvent(connected);
    }
}

/// <summary>
/// UI events: the current UI state and popup requests.
/// </summary>
public class UIEvents : MonoBehaviour{

    // UI State Event
    //--------------------------------------------------------
    public static event UIStateEventHandler uiStateEvent;
    public delegate void UIStateEventHandler(UIState uiState);

    /// <summary>
    /// The values run from hudShowing = 0 to none = 6 in declaration order.
    /// </summary>
    public enum UIState
    {
        hudShowing,
        editModeShowing,
        pauseMenuShowing,
        resultScreenShowing,
        storeScreenShowing,
        hintShowing,
        none,
    }
	
    /// <summary>
    /// As in GameStateEvent, Defines.uiState is written before the handlers run, so it holds the
    /// new value during their calls and even when there are no subscribers.
    /// </summary>
    public static void UIStateEvent(UIState uiState)
    {
        Defines.uiState = uiState;
        if (uiStateEvent != null)
            uiStateEvent(uiState);
    }

    // ShowPopupEvent
    //----------------------------------------------
    public static event ShowPopupEventHandler showPopupEventEvent;
    public delegate void ShowPopupEventHandler(PopupData data);

    /// <summary>
    /// The doubled name ShowPopupEventEvent matches the field showPopupEventEvent, so subscribers
    /// attach to that field. The PopupData is passed straight through.
    /// </summary>
    public static void ShowPopupEventEvent(PopupData data)
    {
        if (showPopupEventEvent != null)
            showPopupEventEvent(data);
    }
	
}
