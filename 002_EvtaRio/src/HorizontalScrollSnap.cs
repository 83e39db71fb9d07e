/*
 * Snaps a ScrollRect's horizontal position to evenly spaced pages and reflects the current page on
 * previous/next buttons and toggle indicator images. Initial must run before any other call: it
 * builds the normalized page positions and caches the indicators. SetPage either jumps straight to
 * a page or sets a target that Update eases toward. OnBeginDrag and OnEndDrag must be wired to the
 * scroll's drag events: the first pauses easing, and the second picks the nearest page and eases
 * to it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(ScrollRect))]
public class HorizontalScrollSnap : MonoBehaviour
{
    public Transform ToggleRoot = null;

    [Tooltip("the container the screens or pages belong to")]
    public Transform ScreensContainer;

    [Tooltip("how many screens or pages are there within the content")]
    public int Screens = 1;
    [Tooltip("which screen or page to start on (starting at 0 for you designers)")]
    public int StartingScreen = 0;

    public int CurrentScreen;

    /// <summary>
    /// Normalized scroll position of each page, i / (Screens - 1). For example, 3 screens give 0,
    /// 0.5 and 1.
    /// </summary>
    public List<float> _positions;

    private ScrollRect _scroll_rect;
    private float _lerp_target;

    private Toggle[] listToggle;
    private Image[] listToggleImage;
    public ToggleGroup toggleGroup;

    private bool _lerp;
    private bool isDrag;

    public GameObject LastPageButton;
    public GameObject NextPageButton;

    public void Initial(int Screens)
    {
        // One-time setup on the first call. Inertia is turned off so a released drag does not keep
        // sliding past the snap target.
        if (null == _scroll_rect)
        {
            _scroll_rect = gameObject.GetComponent<ScrollRect>();
            _scroll_rect.inertia = false;
            _positions = new List<float>();

            listToggle = null;
            listToggleImage = null;
        }

        _lerp_target = 0;
        _lerp = false;
        isDrag = false;

        _positions.Clear();
        
        this.Screens = Screens;

        int _screens_minus_one = Screens - 1;
        // With one screen, the divisor becomes 1 so that the single page sits at 0 without
        // dividing by zero. With 0 screens no positions are added and every later SetPage call is
        // ignored.
        if (_screens_minus_one == 0)
            _screens_minus_one = 1;

        for (int i = 0; i < Screens; i++)
        {
            _positions.Add((float)i / (float)(_screens_minus_one));
        }

        _scroll_rect.horizontalNormalizedPosition = 0;
        CurrentScreen = StartingScreen;

        listToggle = ToggleRoot.GetComponentsInChildren<Toggle>();
        listToggleImage = new Image[listToggle.Length];
        for (int i = 0; i < listToggle.Length; i++)
        {
            listToggleImage[i] = listToggle[i].GetComponent<Image>();
        }

        // Jumps to the starting page with no animation and refreshes the buttons and indicators.
        SetPage(StartingScreen, false);
    }

    void Update()
    {
        if (!_lerp)
            return;

        if (!isDrag)
        {
            // Each frame covers 10 × unscaled delta of the remaining gap, for example about 16% at
            // 60 fps. Inside 0.001 it snaps exactly and stops. Unscaled time keeps it moving while
            // the game is paused.
            _scroll_rect.horizontalNormalizedPosition = Mathf.Lerp(_scroll_rect.horizontalNormalizedPosition, _lerp_target, 10 * Time.unscaledDeltaTime);
            if (Mathf.Abs(_scroll_rect.horizontalNormalizedPosition - _lerp_target) < 0.001f)
            {
                _scroll_rect.horizontalNormalizedPosition = _lerp_target;
                _lerp = false;
            }

            UpdatePageInfo();
        }
    }
    void UpdatePageInfo()
    {
        // Previous shows only when past the first page and next only before the last, and both
        // stay hidden when there is a single page.
        LastPageButton.SetActive(CurrentScreen > 0 && GetMaxPages() > 1 ? true : false);
        NextPageButton.SetActive(CurrentScreen < GetMaxPages() - 1 && GetMaxPages() > 1 ? true : false);

        SetToggle(CurrentScreen);
    }

    public int GetMaxPages()
    {
        return _positions.Count;
    }
    /// <summary>
    /// 清0 或 強制使用 0開始計算Page
    /// </summary>
    public void SetPage(int page, bool smooth = true)
    {
        // Out-of-range pages are ignored and leave the current state as it is.
        if (page < 0 || page >= GetMaxPages())
            return;

        CurrentScreen = page;
        _lerp_target = _positions[CurrentScreen];

        if (!smooth)
        {
            _scroll_rect.horizontalNormalizedPosition = _lerp_target;
            UpdatePageInfo();
            _lerp = false;
        }
        else
        {
            _lerp = true;
        }
    }
    public void LastPage()
    {
        // Clamped at the ends, so at the first page this re-targets page 0, which still starts
        // easing.
        int target = CurrentScreen - 1;
        if (target < 0)
            target = 0;

        SetPage(target);
    }
    public void NextPage()
    {
        int target = CurrentScreen + 1;
        if (target >= GetMaxPages())
            target = GetMaxPages() - 1;

        SetPage(target);
    }
    public void OnBeginDrag()
    {
        // Easing stops so Update does not pull against the finger during the drag.
        isDrag = true;
        _lerp = false;
    }
    public void OnEndDrag()
    {
        CurrentScreen = FindClosestFrom();
        _lerp_target = _positions[CurrentScreen];

        isDrag = false;
        _lerp = true;
    }

    int FindClosestFrom()
    {
        var distance = Mathf.Infinity;
        var output = 0;
        var position = _scroll_rect.horizontalNormalizedPosition;

        for (int i = 0; i < GetMaxPages(); i++)
        {
            var diff = Mathf.Abs(position - _positions[i]);
            // The strict comparison sends ties to the lower page. At 0.25 between pages 0 and 0.5,
            // page 0 wins.
            if (diff < distance)
            {
                distance = diff;
                output = i;
            }
        }
        return output;
    }

    public void SetToggle(int index)
    {
        if (index < 0 || index >= listToggle.Length)
            return;

        for (int i = 0; i < listToggleImage.Length; i++)
        {
            // The current page's indicator turns black and all others white.
            listToggleImage[i].color = i == index ? Color.black : Color.white;
        }
    }
}
