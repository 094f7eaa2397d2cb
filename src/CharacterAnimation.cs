/*
 * Moves this object along a route of room connections, one connection per moveTimePerRoom, and
 * tells Character after each room and once at the end. Input is blocked when a walk starts; if the
 * component is disabled while a walk is still running, OnDisable lifts that block. A PuzzleMode
 * state event turns the model to face away and makes escape return the game to Playing. A Playing
 * state event, or a direct FinishItemInteraction call, turns it back. The interacting flag keeps
 * the turn and the escape subscription from happening twice.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Walks the character along a route room by room, reporting each step to Character, and blocks
/// input while it walks. In puzzle mode the figure turns to the collectible until it is finished.
/// </summary>
public class CharacterAnimation : MonoBehaviour
{
	public Character character;
	public Transform model;

	/// <summary>
	/// True between entering puzzle mode and finishing it. While it is set, repeated PuzzleMode
	/// events are ignored, so LeavePuzzle is subscribed to escape only once.
	/// </summary>
	private bool interacting;
	private Coroutine walk;

	void OnEnable()
	{
		GameEvents.gameStateEvent += HandleGameStateEvent;
	}

	void OnDisable()
	{
		GameEvents.gameStateEvent -= HandleGameStateEvent;
		// The escape handler is removed here too, in case the object is disabled during a puzzle;
		// removing a handler that was never added to a C# event does nothing.
		GameEvents.escapePressedEvent -= LeavePuzzle;
		if (walk != null)
		{
			walk = null;
			InputEvents.BlockInputEvent(false, "Character", "Walk stopped");
		}
	}

	void HandleGameStateEvent(GameEvents.GameState state)
	{
		if (state == GameEvents.GameState.PuzzleMode && !interacting)
		{
			interacting = true;
			model.DOLocalRotate(new Vector3(0f, 180f, 0f), 0.3f);
			GameEvents.escapePressedEvent += LeavePuzzle;
		}
		else if (state == GameEvents.GameState.Playing)
		{
			FinishItemInteraction();
		}
	}

	void LeavePuzzle()
	{
		GameEvents.GameStateEvent(GameEvents.GameState.Playing);
	}

	public void FinishItemInteraction()
	{
		if (!interacting)
		{
			return;
		}
		interacting = false;
		GameEvents.escapePressedEvent -= LeavePuzzle;
		model.DOLocalRotate(Vector3.zero, 0.3f);
	}

	public void Show()
	{
		model.gameObject.SetActive(true);
		model.localScale = Vector3.zero;
		model.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutCubic);
	}

	/// <summary>
	/// A refused room: the figure shakes its head.
	/// </summary>
	public void RunHintError()
	{
		Sequence shake = DOTween.Sequence();
		shake.Append(model.DOLocalRotate(new Vector3(0f, 0f, 15f), 0.1f));
		shake.Append(model.DOLocalRotate(new Vector3(0f, 0f, -15f), 0.1f));
		shake.Append(model.DOLocalRotate(Vector3.zero, 0.1f));
	}

	public void ConnectionsToDirection(RoomConnection[] path)
	{
		InputEvents.BlockInputEvent(true, "Character", "ConnectionsToDirection");
		walk = StartCoroutine(Walk(path));
	}

	IEnumerator Walk(RoomConnection[] path)
	{
		for (int i = 0; i < path.Length; i++)
		{
			Vector3 start = path[i].from.transform.position;
			Vector3 end = path[i].to.transform.position;
			// t grows by the frame time, and the loop yields once per frame. With moveTimePerRoom
			// 0.5 at 60 frames a second, that is about 30 frames, and t / 0.5 runs from 0 up to
			// just under 1.
			for (float t = 0f; t < character.moveTimePerRoom; t += Time.deltaTime)
			{
				transform.position = Vector3.LerpUnclamped(start, end, t / character.moveTimePerRoom);
				yield return null;
			}
			// Passes the connection's index and whether the room just reached holds the exit item.
			character.OnMoveUpdate(i, path[i].to.item == ItemData.Type.Exit);
		}
		// Cleared before OnMoveComplete, so a disable that follows a finished walk does not lift
		// the block a second time.
		walk = null;
		character.OnMoveComplete();
	}
}
