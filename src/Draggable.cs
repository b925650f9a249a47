/*
 * Moves a UI element by the pointer's drag delta, then rewrites its rectangle as anchors only, so
 * its placement is kept as a fraction of the parent's size.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems; 

public class Draggable : MonoBehaviour, IDragHandler
{
    private RectTransform m_transform;
    private void Start()
    {
        m_transform = GetComponent<RectTransform>();
    }
    public void OnDrag(PointerEventData eventData)
    {
        m_transform.position 	= m_transform.position + new Vector3(eventData.delta.x, eventData.delta.y);
        // Offsets become anchor fractions of the parent's size: anchorMin.x 0.1 with offsetMin.x
        // 40 in an 800-wide parent gives 0.15. The parent must be a RectTransform with non-zero
        // width and height.
        Vector2 minAnchor 		= new Vector2(m_transform.anchorMin.x + ((m_transform.offsetMin.x)/((m_transform.parent as RectTransform).rect.width)), 
                                    			m_transform.anchorMin.y + ((m_transform.offsetMin.y)/((m_transform.parent as RectTransform).rect.height)));
        Vector2 maxAnchor 		= new Vector2(m_transform.anchorMax.x + ((m_transform.offsetMax.x)/((m_transform.parent as RectTransform).rect.width)), 
                                    			m_transform.anchorMax.y + ((m_transform.offsetMax.y)/((m_transform.parent as RectTransform).rect.height)));
        m_transform.anchorMin 	= minAnchor;
        m_transform.anchorMax 	= maxAnchor;
        m_transform.offsetMin 	= Vector2.zero;
                                
        m_transform.offsetMax 	= Vector2.zero;
    }
}
