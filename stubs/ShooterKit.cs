// Stand-in for the first-person shooter kit's player scripts, which are not in the repository:
// only the weapon's owned flag that WeaponHandler sets, and the player's weapon list it refers to.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;

    public override string ToString() => haveWeapon ? "WeaponBehavior (owned)" : "WeaponBehavior";
}

public class PlayerWeapons : MonoBehaviour
{
}
