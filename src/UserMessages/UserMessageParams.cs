/*
 * Defines the parameter objects passed to ManagerUserMessages. The base class holds the message
 * type plus the accept and cancel callbacks. A generic layer carries typed UI parameters and
 * returns them through GetUIParams. The concrete classes set the type in their constructors to
 * Dialog, Hint, Offer or TopDialog, and that type picks which registered panel shows the message.
 */
using System;
using UserMessages;

namespace UserMessages {
	public abstract class DefaultUserMessageParams
	{
		/// <summary>
		/// Only subclass constructors set this; ManagerUserMessages uses it as the key to find a
		/// panel.
		/// </summary>
		protected TypeUserMessage m_Type;

		public TypeUserMessage TypeMessage
		{
			get
			{
				return m_Type;
			}
		}

		public Action OnAccept;
		public Action OnCancel;

		public abstract DefaultUserMessageUIParams GetUIParams();

		protected DefaultUserMessageParams()
		{
		}
	}

	public class UserMessageParams<T> : DefaultUserMessageParams where T : DefaultUserMessageUIParams
	{
		public T UIParams;

		public UserMessageParams()
		{

		}

		/// <summary>
		/// Returns whatever UIParams holds, null if it was never set.
		/// </summary>
		public override DefaultUserMessageUIParams GetUIParams()
		{
			return UIParams;
		}
	}
	

	public class DefaultUserMessageUIParams
	{
		public DefaultUserMessageUIParams()
		{
		}
	}

	public class UserDialogMessageParams : UserMessageParams<UserMessageUIParams>
	{
		public UserDialogMessageParams()
		{
			m_Type = TypeUserMessage.Dialog;
		}
	}

	public class UserHintMessageControllerParams : UserMessageParams<UserMessageUIParams>
	{
		public float ShowTime;

		public UserHintMessageControllerParams()
		{
			m_Type = TypeUserMessage.Hint;
		}
	}

	public class UserOfferMessageParams : UserMessageParams<UserOfferMessageUIParams>
	{
		public UserOfferMessageParams()
		{ 
			m_Type = TypeUserMessage.Offer;
		}
	}

	public class UserTopDialogMessageParams : UserMessageParams<UserMessageUIParams>
	{
		public UserTopDialogMessageParams()
		{
			m_Type =  TypeUserMessage.TopDialog;
		}
	}
}
