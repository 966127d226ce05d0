/*
 * Tracks a mouse stroke over a UI rect and maps it into the world bounds of a background collider.
 * It moves start, end and line objects to draw the stroke and calls Render on a camera on each
 * frame with input. Each of six cells has target transforms, and a target counts as hit when the
 * stroke passes within 0.15 units of it. When every target of a cell is hit, the cell is flagged
 * and OnTargetCellHit fires with its 0-based index. Particle positions and an off trigger go to
 * the ScratcherViewModel service. Reset hides the stroke, renders the background once and clears
 * all hit state.
 */
using UnityEngine;
using TorneVik.Common;
using Dice.Client;

public class SketchPad : MonoBehaviour
{	
	// event

	public event System.Action<int> OnTargetCellHit;

	// serialize

	[SerializeField]
	private Camera _renderCamera;

	[SerializeField]
	private GameObject _background;

	[SerializeField]
	private GameObject _strokeStartObject;

	[SerializeField]
	private GameObject _strokeEndObject;

	[SerializeField]
	private GameObject _strokeLineObject;

	private RectTransform _rectTransform;

	[SerializeField]
	private Transform[] _cell1Targets;

	[SerializeField]
    private Transform[] _cell2Targets;

	[SerializeField]
    private Transform[] _cell3Targets;

	[SerializeField]
    private Transform[] _cell4Targets;

	[SerializeField]
	private Transform[] _cell5Targets;

	[SerializeField]
	private Transform[] _cell6Targets;

	/// <summary>
	/// Rebuilt by ResetTargets from the six inspector arrays, indexed by cell 0 to 5.
	/// </summary>
	private Transform[][] _cellTargets;

	/// <summary>
	/// Parallel to _cellTargets: one hit flag per target, all false after each reset.
	/// </summary>
	private bool[][] _cellTargetsHit;

	/// <summary>
	/// Once a cell's flag is true, CheckTargets skips that cell, so the event fires at most once
	/// per cell until the next reset.
	/// </summary>
	private bool[] _targetsHit;

	/// <summary>
	/// World bounds of the background collider, read once in Start; GetInputSurfacePos maps input
	/// into their x and y range.
	/// </summary>
	private Bounds _strokeArea;

	private RaycastHit _raycastHit;

	/// <summary>
	/// Position of the last stroke sample; it moves to the new end each frame, so each frame's
	/// segment starts where the last one ended.
	/// </summary>
	private Vector3 _strokeStartInputPos;

	void Start() 
	{
		_rectTransform = GetComponent<RectTransform>();
		_strokeArea = _background.GetComponent<Collider>().bounds;
		// Renders once while the background mesh is visible, then hides it, so later renders in
		// Update run without it.
		_renderCamera.Render();
		_background.GetComponent<MeshRenderer>().enabled = false;
		ResetTargets();
	}

	public bool IsSketching 
	{
		get { return _strokeStartObject.activeSelf; }
	}

	public void Reset() 
	{
		_strokeStartObject.SetActive(false);
		_strokeEndObject.SetActive(false);
		_strokeLineObject.SetActive(false);
		_background.GetComponent<MeshRenderer>().enabled = true;
		_renderCamera.Render();
		_background.GetComponent<MeshRenderer>().enabled = false;
		ResetTargets();
	}

	private void ResetTargets()
	{
		_cellTargetsHit = new bool[6][];
		_cellTargetsHit[0] = new bool[_cell1Targets.Length];
		_cellTargetsHit[1] = new bool[_cell2Targets.Length];
		_cellTargetsHit[2] = new bool[_cell3Targets.Length];
		_cellTargetsHit[3] = new bool[_cell4Targets.Length];
		_cellTargetsHit[4] = new bool[_cell5Targets.Length];
		_cellTargetsHit[5] = new bool[_cell6Targets.Length];

		_cellTargets = new Transform[6][];
		_cellTargets[0] = _cell1Targets;
		_cellTargets[1] = _cell2Targets;
		_cellTargets[2] = _cell3Targets;
		_cellTargets[3] = _cell4Targets;
		_cellTargets[4] = _cell5Targets;
		_cellTargets[5] = _cell6Targets;

		_targetsHit = new bool[6];
	}

	private void Update() 
	{
		bool inputChange = false;
		if (Input.GetMouseButtonDown(0)) 
		{
			_strokeStartObject.SetActive(true);
			_strokeEndObject.SetActive(true);
			_strokeEndObject.transform.localPosition = GetInputSurfacePos(Input.mousePosition);
			// The start marker is placed here on press and is not moved while dragging.
			_strokeStartInputPos = _strokeStartObject.transform.localPosition = _strokeEndObject.transform.localPosition;

			// The flag tells the view model whether the marker's world position lies strictly
			// within -1 to 1 on x and y.
			CommonServiceFactory.GetService<ScratcherViewModel>().UpdateScratcherParticlePos(ManuallyCheckInsideRect(_strokeStartObject.transform.position));
			
			inputChange = true;
		} 
		else if (Input.GetMouseButton(0)) 
		{			
			Vector3 strokeEndPos = GetInputSurfacePos(Input.mousePosition);
			Vector3 inputDistance = strokeEndPos - _strokeStartInputPos;
			_strokeEndObject.transform.localPosition = strokeEndPos;

			// Moves of 0.1 units or less hide the line and skip sampling, but the sample position
			// still advances and the end point is checked after the branch.
			if (inputDistance.magnitude > 0.1f) 
			{
				_strokeLineObject.SetActive(true);
				_strokeLineObject.transform.localPosition = (_strokeStartInputPos + strokeEndPos) * 0.5f;
				CommonServiceFactory.GetService<ScratcherViewModel>().UpdateScratcherParticlePos(ManuallyCheckInsideRect(_strokeEndObject.transform.position));

				// The line's z scale becomes the segment length, it sits at the midpoint, and
				// LookAt turns it along the segment; the factor 100 only pushes the look target
				// further along the same direction.
				_strokeLineObject.transform.localScale =
				new Vector3(
					_strokeLineObject.transform.localScale.x, _strokeLineObject.transform.localScale.y, inputDistance.magnitude);
				_strokeLineObject.transform.LookAt( _strokeLineObject.transform.position + inputDistance * 100.0f );

				// Samples the segment every 0.1 units from its start; a 0.35 move checks 0, 0.1,
				// 0.2 and 0.3, and the end point is checked after the branch.
				float pt = 0;
				while(pt < inputDistance.magnitude) {
					CheckTargets(_strokeStartInputPos + inputDistance.normalized * pt);
					pt += 0.1f;
				}

			} else {
				_strokeLineObject.SetActive(false);
			}
			
			_strokeStartInputPos = strokeEndPos;
			
			inputChange = true;
		} 
		else 
		{
			_strokeStartObject.SetActive(false);
			_strokeEndObject.SetActive(false);
			// Runs on every frame the button is not held, so the particle-off trigger is raised
			// repeatedly while idle.
			CommonServiceFactory.GetService<ScratcherViewModel>().RaiseTrigger("ScratcherParticleOff",null);
		}

		if ( inputChange )
		{
		    _renderCamera.Render();        
			CheckTargets(_strokeStartInputPos);
		}
	}

	/// <summary>
	/// Marks every unfinished cell's targets within 0.15 of pos; a cell's completeness is tested
	/// only when a target newly becomes hit, so a cell with no targets never completes.
	/// </summary>
	private void CheckTargets(Vector3 pos) {
	
		for (int cellIndex = 0; cellIndex < 6; cellIndex++) {

			if (!_targetsHit[cellIndex]) {

				bool edgeHit = false;
				for (int j = 0; j < _cellTargets[cellIndex].Length; j++) {
					if ((pos - _cellTargets[cellIndex][j].position).magnitude <= 0.15f) {
						
						if (!_cellTargetsHit[cellIndex][j]) {
							edgeHit = true;
						}
						_cellTargetsHit[cellIndex][j] = true;
					}
				}

				if (edgeHit) {
					// check to see if this cell is hit
					bool cellHit = true;
					for (int edgeIndex = 0; edgeIndex < _cellTargetsHit[cellIndex].Length; edgeIndex++) {
						if (!_cellTargetsHit[cellIndex][edgeIndex]) {
							cellHit = false;
							break;
						}
					}
					if (cellHit) {
						_targetsHit[cellIndex] = true;
						if (OnTargetCellHit != null) {
							OnTargetCellHit(cellIndex);
						}
					}
				}

			}

		}

	}

	private Vector3 GetInputSurfacePos(Vector3 inputPos) 
	{
		Vector2 uv;//local coordinates of the raw image
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, new Vector2(inputPos.x, inputPos.y), Camera.main, out uv);

        // Dividing by the rect size and adding 0.5 maps the rect's edges to 0 and 1 when its pivot
        // is centred; a click at the centre gives (0.5, 0.5) and the middle of the bounds.
        uv.x = (uv.x / _rectTransform.rect.width) + 0.5f;
        uv.y = (uv.y / _rectTransform.rect.height) + 0.5f;

		return new Vector3(
			_strokeArea.min.x + (_strokeArea.max.x - _strokeArea.min.x) * uv.x, 
			_strokeArea.min.y + (_strokeArea.max.y - _strokeArea.min.y) * uv.y, 
			_strokeArea.min.z);
	}

	/// <summary>
	/// Bounds are strict, so a position exactly on -1 or 1 counts as outside.
	/// </summary>
	bool ManuallyCheckInsideRect(Vector3 position)
	{
		if(position.x > -1f && position.x < 1f && position.y > -1f && position.y < 1f){
			return true;
		}

		return false;
	}
}
