/*
 * Drives pull-to-refresh on the games list. RefreshGame reads how far the scroll content sits past
 * its resting position, fades in a loading cell as the pull grows, and starts a refresh once the
 * pull nears the threshold while the pointer is down. UpdateGames asks both the games and towers
 * managers to reload. It waits until both report back through their property-changed handlers,
 * with a minimum and maximum wait and until the pointer is released, then hides the cell. The
 * resting position is captured after layout settles and captured again on every screen layout
 * change.
 */
using System.Collections;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;
using TorneVik.Client.Services;


namespace Dice.Client.Modules.Game {
    public class RefreshGames : MonoBehaviour {

		//PULLREFRESH: Adjust this number to make the distance to pull back to refresh  games
		private const float _refreshScrollThreshold = 130f;
        public GameObject _loadingCell;
        public Image _loadingCellImage;
        private CanvasGroup _loadingCellGroup;
        private ScrollRect _scrollRect;
        private RectTransform _scrollRectContents;

        /// <summary>
        /// Resting position of the content along the scroll axis, set by InitAfterLayout; it stays
        /// zero until that coroutine finishes.
        /// </summary>
        private float _contentsStartPosition;

        /// <summary>
        /// Set by the managers' notifications and cleared at the end of UpdateGames, so a refresh
        /// can only end early after both managers have reported since it began.
        /// </summary>
        private bool _gamesUpdated;
        private bool _towersUpdated;


        private GamesManager _gamesManager;
        private TowersManager _towersManager;

        /// <summary>
        /// Stops a second UpdateGames from starting while one runs, and keeps RefreshGame from
        /// hiding the loading cell during a refresh.
        /// </summary>
        private bool _isRefreshing;

        [SerializeField]
        private bool _isHorizontal;

        void Start()
        {
            _gamesManager = CommonServiceFactory.GetService<GamesManager>();
            _towersManager = CommonServiceFactory.GetService<TowersManager>();

            _gamesManager.OnPropertyChanged += OnGamesManagerPropertyChanged;
            _towersManager.OnPropertyChanged += OnTowersManagerPropertyChanged;

            _scrollRect = GetComponentInChildren<ScrollRect>();
            _scrollRectContents = _scrollRect.content;

            _loadingCell.SetActive(false);
            _loadingCellGroup = _loadingCell.GetComponent<CanvasGroup>();

            // The start position is read only after layout has run; reading it in Start itself
            // could capture a position that layout later moves.
            StartCoroutine(InitAfterLayout());

            // A layout change moves the content, so the resting position is captured again;
            // StartCoroutine needs this object active, hence the check.
            TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => {
                if (isActiveAndEnabled) {
                    StartCoroutine(InitAfterLayout());
                }
            });
        }

        /// <summary>
        /// Snaps the list to its top (a normalized position of 1) after each of two frames, then
        /// records the content's local position on the chosen axis as the resting point.
        /// </summary>
        IEnumerator InitAfterLayout() {
            yield return null;
            _scrollRect.verticalNormalizedPosition = 1f;
            yield return null;
            _scrollRect.verticalNormalizedPosition = 1f;

            if(_isHorizontal) {
                _contentsStartPosition = _scrollRectContents.localPosition.x;
            } else {
                _contentsStartPosition = _scrollRectContents.localPosition.y;
            }

        }

        /// <summary>
        /// Only the "Games" property counts as completion; any other property name is ignored.
        /// </summary>
        public void OnGamesManagerPropertyChanged(string property)
        {
            if (property == "Games")
            {
                _gamesUpdated = true;
            }
        }

        public void OnTowersManagerPropertyChanged(string property)
        {
            if (property == "Towers")
            {
                _towersUpdated = true;
            }
        }

        /// <summary>
        /// Gives the loading cell real layout space (100 wide in horizontal mode, 80 tall in
        /// vertical mode) so it shows as a row or column while the refresh runs.
        /// </summary>
        private IEnumerator UpdateGames()
        {
            _isRefreshing = true;
            _loadingCell.GetComponent<LayoutElement>().ignoreLayout = false;

			if(_isHorizontal) {
				_loadingCell.GetComponent<LayoutElement>().minWidth = 100f;
				_loadingCell.GetComponent<LayoutElement>().minHeight = 0f;
			} else {
				_loadingCell.GetComponent<LayoutElement>().minWidth = 0f;
				_loadingCell.GetComponent<LayoutElement>().minHeight = 80f;
			}


            // Both reloads start together; their completion arrives only through
            // OnGamesManagerPropertyChanged and OnTowersManagerPropertyChanged.
            _gamesManager.UpdateGameSummaries();
            _towersManager.UpdateTowers(null);

			float startTime = Time.time;
			float minTime = startTime + 1.5f;

			// Three waits in turn: at least 1.5 s of display, then both flags or 20 s since start,
			// then pointer release. For example, if both managers answer at 0.4 s, the cell still
			// shows until 1.5 s.
			yield return new WaitWhile(() => Time.time < minTime);
			yield return new WaitWhile(() => (!_gamesUpdated || !_towersUpdated) && Time.time - startTime < 20);
			yield return new WaitWhile(() => MojoApplication.Instance.Input.IsPointerDown);

			_loadingCell.SetActive(false);
            // Flags are cleared so the next refresh waits for fresh notifications rather than old
            // ones.
            _gamesUpdated = false;
            _towersUpdated = false;
            _isRefreshing = false;

            // Back to ignoring layout, so the hidden cell takes no space in the list.
            _loadingCell.GetComponent<LayoutElement>().ignoreLayout = true;
        }

        public void RefreshGame()
        {
            float uv = 0f;
            float currentMove = 0f;

            if(_isHorizontal) {
                // Positive currentMove means content pulled past rest: rightward for horizontal,
                // downward for vertical. For example, a start y of 0 and content at y = -65 give
                // 65.
                currentMove = _scrollRectContents.localPosition.x - _contentsStartPosition;
            } else {
                currentMove = _contentsStartPosition - _scrollRectContents.localPosition.y;
            }

            // A zero or negative move leaves uv at 0, so scrolling the other way never shows the
            // cell.
            if(currentMove > 0) {
                uv = Mathf.Clamp(currentMove / _refreshScrollThreshold, 0, 1);
            }

            if(!_isRefreshing && uv > Mathf.Epsilon && MojoApplication.Instance.Input.IsPointerDown)
            {
                _loadingCell.SetActive(true);
                Color c = _loadingCellImage.color;
                // Above 0.95 of the 130 threshold, which is more than 123.5 units, the refresh
                // starts. It runs on the games manager's MonoBehaviour, so it is not tied to this
                // object's enabled state.
                if (uv > .95f)
                {
                    if (_loadingCellGroup != null)
                        _loadingCellGroup.alpha = 1f;
                    c.a = 1f;
                    _gamesManager.StartCoroutine(UpdateGames());
                }
                else
                {
                    // Opacity tracks pull progress; a half pull shows the cell at 0.5 alpha.
                    if (_loadingCellGroup != null)
                        _loadingCellGroup.alpha = uv;
                    c.a = uv;


                }
            }
            else if (_loadingCell.activeInHierarchy && !_isRefreshing)
            {
                // Releasing the pointer or returning to rest hides the cell, unless a refresh is
                // still running.
                _loadingCell.SetActive(false);
            }


        }
    }

}
