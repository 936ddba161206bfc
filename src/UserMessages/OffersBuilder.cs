/*
 * Fluent builder for OfferControl. Init sets the three types and clears earlier parts. AddInfo,
 * AddPeriod, AddLimited and AddEventStrings collect the pieces, and Build creates the offer once.
 * After Build, the Add calls no longer change the result, and Build returns the same instance
 * until Clear or Init resets the builder.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UserMessages
{
    public class OffersBuilder
    {
        bool isBuild;
        TypeOffer type;
        ShowTypeOffer showType;
        TypeUserMessage messageType;

        OfferInfo info;
        OfferControl offer;
        Period period;
        Func<bool> additionalLimited = null;

        string m_EventStr = null;
        string m_Description = null;

        public OffersBuilder() { }

        public OffersBuilder(TypeOffer type, ShowTypeOffer showType, TypeUserMessage messageType)
		{
            Init(type, showType, messageType);
        }

        public bool IsBuild { get { return isBuild; } }

        public OffersBuilder Init(TypeOffer type, ShowTypeOffer showType, TypeUserMessage messageType)
		{
            this.type = type;
            this.showType = showType;
            this.messageType = messageType;
            Clear();
            return this;
		}

        /// <summary>
        /// Keeps type, showType and messageType, and drops everything collected since.
        /// </summary>
        public OffersBuilder Clear()
		{
            info = null;
            offer = null;
            period = null;
            additionalLimited = null;
            isBuild = false;
            m_EventStr = m_Description = null;
            return this;
		}

        /// <summary>
        /// Has no isBuild check, but the strings are read only inside Build, so after Build they do
        /// not reach the offer.
        /// </summary>
        public OffersBuilder AddEventStrings(string eventStr, string description)
        {
            m_EventStr = eventStr;
            m_Description = description;
            return this;
        }

        OffersBuilder MessageConsole()
		{
            return this;
		}

        public OffersBuilder AddInfo(IShow showModule)
		{
            if (isBuild)
                return MessageConsole();

            // Copies the current showType and messageType into the info when this is called.
            info = new OfferInfo() { m_ShowType = showType, m_TypeMessage = messageType, ShowModule = showModule};
            return this;
		}

        public OffersBuilder AddPeriod(float periodTime)
		{
            if (isBuild)
                return MessageConsole();

            period = new Period(periodTime);
            return this;
		}

        public OffersBuilder AddLimited(Func<bool> func)
		{
            if (isBuild)
                return MessageConsole();

            additionalLimited = func;
            return this;
		}

        public OfferControl Build()
		{
            if (isBuild)
                return offer;
            
            // Passes info, period and the predicate as collected, each null if its Add method was
            // never called.
            offer = new OfferControl(type, info, period, additionalLimited);
            offer.AddEventStrings(m_EventStr, m_Description);

            isBuild = true;
            return offer;
		}



    }
}
