/*
 * UI content plus accept and cancel callbacks for one dialog.
 */
using System;

using UserMessages;

namespace UserDialogMessage
{
    public class UserDialogMessageControllerParams
    {
        public UserMessageUIParams UIParams;
        public Action OnAccept;
        public Action OnCancel;
    }
}
