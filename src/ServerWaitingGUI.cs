/*
 * Declares a window type with no members of its own, so it behaves as WindowGUI does.
 */
using UnityEngine;

public class ServerWaitingGUI : WindowGUI {

}
