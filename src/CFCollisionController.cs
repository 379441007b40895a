/*
 * Forwards each 2D trigger enter, exit and stay event to Lua through LuaExtend.CallLua, passing
 * this component, the event name, and the other collider's tag and name.
 */
using UnityEngine;
using LuaInterface;

public class CFCollisionController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collider) {
        LuaExtend.CallLua(this, "OnTriggerEnter", collider.tag, collider.name);
    }

    void OnTriggerExit2D(Collider2D collider) {
        LuaExtend.CallLua(this, "OnTriggerExit", collider.tag, collider.name);
    }

    void OnTriggerStay2D(Collider2D collider) {
        LuaExtend.CallLua(this, "OnTriggerStay", collider.tag, collider.name);
    }

}
