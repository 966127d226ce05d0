/*
 * Positions a list view when the list reports that the "me" entry moved from one index to another.
 * A derived class supplies _lobby and calls Setup to subscribe. On each update, cells are gathered
 * by the LobbyCell tag and the scroll position is set. If the index dropped, this object is placed
 * on the old row and then climbs frame by frame to the new row's height while nudging the
 * scrollbar. Glue components on the me cell are switched off for the climb and on again when it
 * ends or the scroller is disabled or destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Client.Services;

public abstract class LobbyScroller<T, U, V> : MonoBehaviour
    where T : ScrollableLobbyViewModel<V>
    where U : ScrollableLobbyCellViewModel
    where V : ScrollableLobbyCellModel
{
    /// <summary>
    /// Must be set before Setup runs, because Setup subscribes to its list updates.
    /// </summary>
    protected T _lobby;
    protected List<U> _lobbyCells;
    /// <summary>
    /// Upward speed in world units per frame during a climb; it is carried between frames so the
    /// climb accelerates.
    /// </summary>
    protected float _velocity;
    protected U _me;
    protected Coroutine _climbingCoroutine;

    [SerializeField] 
    protected float _acceleration = 0.35f;
    [SerializeField] 
    protected float _maxVelocity = 0.3f;
    [SerializeField] 
    protected float _delayBeforeScrolling = 1f;
    [SerializeField]
    protected float _arrivalRadius = 150;
    [SerializeField]
    protected float _arrivalSpeedModifier = 1.5f;
    [SerializeField]
    protected float _scrollBarVelocityModifier = 0.006f;
    /// <summary>
    /// Called once per list update after positioning, with true when the new index is lower than
    /// the old one.
    /// </summary>
    protected System.Action<bool> OnLobbyReadyForDisplay;

    protected void Setup()
    {
        _lobby.OnListUpdatedCallback += PositionLobbyAndSlideToNewRank;
    }

    protected virtual void OnDisable()
    {
        Exit();
    }

    protected void OnDestroy()
    {
        Exit();
    }

    /// <summary>
    /// Shared by OnDisable and OnDestroy: stops a running climb and turns the me cell's glue back
    /// on, so a climb that is cut short does not leave the glue switched off.
    /// </summary>
    protected void Exit()
    {
        StopScrolling();
        if (_me != null)
        {
            FindAndToggleGlue(_me, true);
        }
        _me = null;
    }

    protected void PositionLobbyAndSlideToNewRank(int oldIndex, int newIndex, int cellCount)
    {
        StartCoroutine(PositionLobbyAndSlideToNewRankEnum(oldIndex, newIndex, cellCount));
    }

    protected virtual IEnumerator PositionLobbyAndSlideToNewRankEnum(int oldIndex, int newIndex, int cellCount)
    {
        // A lower index counts as advancing; the view is then placed at the old index, otherwise
        // at the new one.
        var hasAdvanced = newIndex < oldIndex;
        var index = hasAdvanced ? oldIndex : newIndex;
        // Example: index 9 of 20 cells gives 1 - 10/20 = 0.5; index 0 gives 0.95, near the top,
        // where 1 is.
        float normalizedPosition = 1 - ((float)(index + 1) / cellCount);
        // Polls every 0.1 seconds until at least one tagged cell exists, and always waits once
        // even when cells are already present.
        do
        {
            _lobbyCells = FindLobbyCellViewModels();
            yield return new WaitForSeconds(0.1f);
        }
        while (_lobbyCells == null || _lobbyCells.Count == 0);

        _me = FindLobbyCellWithIndex(newIndex);

        var badIndex = oldIndex < 0 || newIndex < 0 || oldIndex >= cellCount || newIndex >= cellCount;
        // A move down, no move, or an index outside 0..cellCount-1 just jumps to the position and
        // leaves manual scrolling on.
        if (!hasAdvanced || badIndex)
        {
            _lobby.Scrollrect.verticalNormalizedPosition = normalizedPosition;
            _lobby.SetVerticalScrolling(true);
        }
        else
        {
            var startCell = FindLobbyCellWithIndex(oldIndex);
            // The me cell's glue is turned off and manual scrolling is locked while this object is
            // placed on the old row and climbs.
            FindAndToggleGlue(_me, false);
            _lobby.Scrollrect.verticalNormalizedPosition = normalizedPosition;
            _lobby.SetVerticalScrolling(false);
            MoveMeCellToStartCell(startCell);
            DomainEvents.Raise(new LobbyScrollingEvent() { IsClimbing = true});
            _climbingCoroutine = StartCoroutine(MoveGameobjectAndScrollLobbyEnum(startCell, _me));
        }

        if (OnLobbyReadyForDisplay != null)
        {
            OnLobbyReadyForDisplay(hasAdvanced);
        }
    }

    /// <summary>
    /// Linear search that returns the first cell with the given Index, or null when none matches.
    /// </summary>
    protected U FindLobbyCellWithIndex(int index)
    {
        foreach (var cell in _lobbyCells)
        {
            if (cell.Index == index)
            {
                return cell;
            }
        }
        return null;
    }

    protected IEnumerator MoveGameobjectAndScrollLobbyEnum(U startCell, U endCell)
    {
        float distanceToEnd = 0f;

        yield return new WaitForSeconds(_delayBeforeScrolling);

        do
        {
            // Positive while the target cell is above this object; the loop runs until this value
            // is at or below zero.
            distanceToEnd = endCell.transform.position.y - transform.position.y;
            if (distanceToEnd > _arrivalRadius)
            {
                // Outside _arrivalRadius, speed grows by _acceleration per frame up to
                // _maxVelocity. Inside it, speed is distance / _arrivalSpeedModifier, so with the
                // defaults a remaining 0.3 gives 0.2, and speed falls as the target nears.
                _velocity = Mathf.Clamp(_velocity + _acceleration, 0, _maxVelocity);
            }
            else
            {
                _velocity = Mathf.Clamp(distanceToEnd / _arrivalSpeedModifier, 0, _maxVelocity);
            }
            
            transform.Translate(0, _velocity, 0, Space.World);
            // The scrollbar is moved only while it is not pinned at the top.
            if (!Mathf.Approximately(_lobby.Scrollrect.verticalNormalizedPosition, 1))
            {
                // Example: a speed of 0.3 with a modifier of 0.006 raises the normalized position
                // by 0.0018 per frame.
                _lobby.Scrollrect.verticalNormalizedPosition +=_velocity * _scrollBarVelocityModifier;
            }
            yield return null;
        }
        while (distanceToEnd > 0);
        // Speed is reset for the next climb; glue and manual scrolling come back only after the
        // climb-ended event is raised.
        _velocity = 0;
        DomainEvents.Raise(new LobbyScrollingEvent() { IsClimbing = false });
        FindAndToggleGlue(endCell, true);
        _climbingCoroutine = null;
        _lobby.SetVerticalScrolling(true);
    }

    protected void MoveMeCellToStartCell(U startCell)
    {
        var newPosition = startCell.transform.position;
        // Only the y coordinate is copied, so this object lines up with the start row without
        // moving sideways.
        transform.position = new Vector3(transform.position.x, newPosition.y, transform.position.z);
    }

    protected void StopScrolling()
    {
        if (_climbingCoroutine != null)
        {
            StopCoroutine(_climbingCoroutine);
        }
    }

    protected List<U> FindLobbyCellViewModels()
    {
        List<U> lobbyCells = new List<U>();

        // FindGameObjectsWithTag returns only active objects, and tagged objects without a U
        // component are skipped.
        var sceneGameobjects = GameObject.FindGameObjectsWithTag("LobbyCell");

        foreach (GameObject go in sceneGameobjects)
        {
            U lobbyCell = go.GetComponent<U>();
            if (lobbyCell != null)
            {
                lobbyCells.Add(lobbyCell);
            }
        }

        return lobbyCells;
    }

    protected void FindAndToggleGlue(U elementMe, bool enable)
    {
        // The true argument includes inactive children; only the two glue components named below
        // are toggled.
        var components = elementMe.GetComponentsInChildren<VerticalGlueElement>(true);
        foreach (var component in components)
        {
            if (component.name == "GlueBelowClouds" || component.name == "GlueAboveClouds")
            {
                component.enabled = enable;
            }
        }
    }

    /// <summary>
    /// Returns the first cell whose IsMe is set, or null.
    /// </summary>
    protected U FindElementMe(List<U> cells)
    {
        foreach (var model in cells)
        {
            if (model.IsMe)
            {
                return model;
            }
        }
        return null;
    }
}
