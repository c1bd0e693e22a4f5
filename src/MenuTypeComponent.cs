/*
 * Tags a menu object with its Menus value for lookup by type.
 */
using UnityEngine;

public class MenuTypeComponent : MonoBehaviour
{
    public Menus MenuType;
}
