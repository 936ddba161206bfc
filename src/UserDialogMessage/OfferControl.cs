/*
 * Gates one offer's display behind a cooldown period and an optional extra condition, and leaves
 * the actual display to its OfferInfo.
 */
using System;
using UnityEngine;

namespace UserDialogMessage
{
    public class OfferControl : IOffer
    {
        private TypeOffer m_TypeOffer;
        private Func<bool> m_AdditionalLimited;
        private OfferInfo m_OfferInfo;
        private Period m_Period;

        private string m_EventStr;
        private string m_Description;
        
        public string Event { get { return m_EventStr; } }
        public string Description { get { return m_Description; } }

        public OfferControl(TypeOffer TypeOffer, OfferInfo OfferInfo, Period Period, Func<bool> AdditionalLimited = null)
        {
            m_TypeOffer = TypeOffer;
            m_OfferInfo = OfferInfo;
            m_Period = Period;
            m_AdditionalLimited = AdditionalLimited;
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
            // True when the period has ended and either no extra condition was given or it returns
            // true; the period must not be null, so AddPeriod has to be called on the builder.
            get { return m_Period.CheckEnd() && (m_AdditionalLimited == null ? true : m_AdditionalLimited()); }
        }

        public ShowTypeOffer ShowType { get { return m_OfferInfo.m_ShowType; } }
        public TypeUserMessage MessageType { get { return m_OfferInfo.m_TypeMessage; } }

        public bool Show(bool force = false)
        {
            // Forcing skips both checks and does not restart the period.
            if(force)
            {
                return m_OfferInfo.Show();
            }
            bool result = CanShow;
            if (result)
            {
                result = m_OfferInfo.Show();
                if (result)
                {
                    // The cooldown restarts only after a display that succeeded, so a failed show
                    // can be tried again at once.
                    m_Period.Start();
                }
            }
            return result;
        }
    }
}
