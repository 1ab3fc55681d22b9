// Stand-in for ScrollSnapRect, an outside UI script that snaps a scroll list to pages. Only the page
// that the list shows is kept; the host's swipe command sets it.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public int _currentPage;
}
