/*
 * Base UI form component whose virtual Display shows the form by activating its GameObject;
 * subclasses can override it.
 */
using UnityEngine;

namespace GameFrameWork
{
    public class BaseUIFormNew : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {

        }

        public virtual void Display()
        {
            this.gameObject.SetActive(true);
        }
    }
}
