/*
 * UI content, callbacks and display duration for one hint message.
 */
using System;

using UserMessages;

namespace UserDialogMessage
{
    public class UserHintMessageControllerParams
    {
        public UserMessageUIParams UIParams;
        public Action OnAccept;
        public Action OnCancel;
        public float ShowTime;
    }
}
