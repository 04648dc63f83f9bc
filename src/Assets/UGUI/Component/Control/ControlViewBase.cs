/*
 * Base MonoBehaviour for one clickable item view. Init stores an id and a click handler, and
 * OnClickItem passes this view to that handler. Subclasses override FillData and ReSetting.
 */
using UnityEngine;

namespace Assets.UGUI.Component.Control
{
    public class ControlViewBase : MonoBehaviour
    {
        public int Id { get; set; }
        
        public HandlerControlViewBaseOnClick HandlerControlViewItemOnClick;

        internal virtual void FillData(ControlDataBase baseData)
        {
            
        }

        internal virtual void ReSetting()
        { 
        
        }

        public virtual void OnClickItem()
        {
            if (null != this.HandlerControlViewItemOnClick)
            {
                HandlerControlViewItemOnClick(this);
            }
        }

        private void OnDestroy()
        {
            // The handler is dropped on destroy, so this view no longer holds a reference to the
            // listener.
            HandlerControlViewItemOnClick = null;
        }

        public void Init(int i, HandlerControlViewBaseOnClick handlerControlViewItemOnClick)
        {
            this.HandlerControlViewItemOnClick = handlerControlViewItemOnClick;
            Id = i;
        }
    }
}
