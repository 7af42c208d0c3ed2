/*
 * Implements IPointerClickHandler so the event system delivers clicks on this object to
 * OnPointerClick.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class SendEventOnClick : MonoBehaviour, IPointerClickHandler
{
    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
    }

    #endregion
}
