/*
 * Marks an item group's object as a paged view; the groups look it up with GetComponent and use
 * no member of it.
 */
using UnityEngine;

public class PageView : MonoBehaviour
{
}
