/*
 * Helpers that read Event.current to test mouse position, clicks, Enter and digit input during GUI
 * event handling.
 */
using UnityEngine;

namespace ObvaTro
{
    public static class UtilEvent {
        public static bool IsMouseOn( Rect rect ) {
            return rect.Contains( Event.current.mousePosition );
        }

        public static bool IsClicked( Rect rect ) {
            return Event.current.type == EventType.MouseDown && IsMouseOn( rect );
        }
        
        public static bool IsEnterPressed() {
            if( Event.current.isKey ) {
                if( Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter ) {
                    return true;
                }
            }
            
            return false;
        }
        
        /// <summary>
        /// Returns true for non-key events. For key events, only the characters '0' to '9' pass,
        /// because KeyCode.Alpha0 to Alpha9 share those characters' values.
        /// </summary>
        public static bool IsInputUnsignedNumber() {
            if( Event.current.isKey ) {
                char c = Event.current.character;
                if( c < (char)KeyCode.Alpha0 || c > (char)KeyCode.Alpha9 ) {
                    return false;
                }
            }
            
            return true;
        }
    }
}
