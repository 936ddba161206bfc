/*
 * Wraps one offer: OfferInfo does the showing, Period throttles repeats, and an optional predicate
 * can veto. A normal Show needs Period.CheckEnd and the predicate to pass, and restarts the period
 * only if the show succeeded. A forced Show skips both checks and leaves the period untouched.
 * Event and Description stay null until AddEventStrings sets them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UserMessages
{
    public class OfferControl : IOffer
	{
        TypeOffer m_TypeOffer;
        Func<bool> m_AdditionalLimited;
        string m_EventStr;
        string m_Description;

        OfferInfo m_OfferInfo;
        Period m_Period;

        public OfferControl(TypeOffer TypeOffer, OfferInfo OfferInfo, Period Period
            , Func<bool> AdditionalLimited = null)
		{
            m_TypeOffer = TypeOffer;
            m_OfferInfo = OfferInfo;
            m_Period = Period;
            m_AdditionalLimited = AdditionalLimited;
		}

        public string Event
		{
            get { return m_EventStr; }
		}

        public string Description
		{
            get { return m_Description; }
		}
        public void AddEventStrings(string eventStr, string description)
        {
            m_EventStr = eventStr;
            m_Description = description;
        }

        public TypeOffer Type
		{
            get { return m_TypeOffer; }
		}

        public bool CanShow
		{
            // A null predicate counts as allowing the show.
            get { return m_Period.CheckEnd() && (m_AdditionalLimited == null || m_AdditionalLimited()); }
		}

        public ShowTypeOffer ShowType
		{
            get { return m_OfferInfo.m_ShowType; }
		}

        public TypeUserMessage MessageType
		{
            get { return m_OfferInfo.m_TypeMessage; }
		}

        public bool Show(bool force = false)
		{
            if (force)
                return m_OfferInfo.Show();

            bool can = CanShow;
            if (can)
			{
                can = m_OfferInfo.Show();
                if (can)
                    m_Period.Start();
            }

            return can;
		}
	}
}
