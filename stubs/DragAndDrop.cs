// Stand-ins for the drag-and-drop UI package: its cell and item components. The host's drag
// reaches a drop only through an enabled DragAndDropItem, as Unity's event system skips disabled
// components.
using UnityEngine;

public class DragAndDropCell : MonoBehaviour { }

public class DragAndDropItem : MonoBehaviour { }
