// A stand-in for Xft's weapon trail add-on (XftWeapon), not the product: the trail is its object, shown while active.
using UnityEngine;

namespace XftWeapon
{
    public class XWeaponTrail : MonoBehaviour
    {
        public void Init() => gameObject.SetActive(false);
        public void Activate() => gameObject.SetActive(true);
        public void Deactivate() => gameObject.SetActive(false);
    }
}
