/*
 * Passes NGUI press, drag and scroll events on this object to a draggable panel, and reports them
 * to a controller under the object's name. Drag deltas add up while the pointer is down. On
 * release, a zero total is reported as a click, otherwise as a drag carrying the total. Awake or
 * Start finds the panel first.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Drag Panel Contents")]
[ExecuteInEditMode]
public class UIDragPanelContents : MonoBehaviour
{
	[HideInInspector]
	[SerializeField]
	private UIPanel panel;

	public UIDraggablePanel draggablePanel;
	public UIController uiControl;
	private float usetime = 0f;
	private bool bPress = false;
	private Vector2 move = Vector2.zero;
	private bool CanMove = true;

	private void Awake()
	{
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIDraggablePanel>();

				if (draggablePanel == null)
				{
					draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
				}
			}

			// The serialized panel only serves to find or add the draggable panel once, then is
			// cleared.
			panel = null;
		}
	}

	private void Start()
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}

	private void OnPress(bool pressed)
	{
		if (base.enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Press(pressed);
			if (pressed)
			{
				bPress = true;
			}
			else
			{
				if (uiControl != null)
				{
					// Press, drag (3,0) then (-3,0): move sums back to zero, so the release counts
					// as a click.
					if (move == Vector2.zero)
					{
						uiControl.OnUIEvent(name, EUIEvent.OnClick);
					}
					else
					{
						uiControl.OnUIDragEvent(name, move);
					}
				}

				bPress = false;
				usetime = 0f;
				move = Vector2.zero;
			}
		}
	}

	void Update()
	{
		if (bPress)
		{
			usetime += Time.deltaTime;
			// Holding over one second without drag clears CanMove; usetime restarts only on
			// release.
			if (usetime > 1f && CanMove && uiControl != null && move.Equals(Vector2.zero))
			{
				CanMove = false;
			}
		}
	}

	private void OnDrag(Vector2 delta)
	{
		if (base.enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Drag();
			if (uiControl != null)
			{
				uiControl.OnUIDragEvent(name, delta, EUIEvent.OnDrag);
			}
			// The sum since press, read on release to choose between click and drag.
			move += delta;
		}
	}

	private void OnScroll(float delta)
	{
		if (base.enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
		{
			draggablePanel.Scroll(delta);
		}
	}
}
