/*
 * Fluent builder that assembles an OfferControl from a show module, a cooldown period, an extra
 * condition and event strings. Init fixes the offer, show and message types and calls Clear. The
 * Add methods then fill in the parts, and Build creates the offer once. After that the methods
 * that add parts are ignored, and Build keeps returning the same instance until Init or Clear
 * resets the builder.
 */
using System;

namespace UserDialogMessage
{
    public class OffersBuilder
    {
        private bool isBuild;
        
        private TypeOffer type;
        private ShowTypeOffer showType;
        private TypeUserMessage messageType;
        private OfferInfo info;
        private OfferControl offer;
        private Period period;
       
        private Func<bool> additionalLimited;

        /// <summary>
        /// With this constructor the types keep their enum defaults until Init is called; the
        /// default TypeUserMessage is None, which OfferShowModule never displays.
        /// </summary>
        public OffersBuilder() {}
        public OffersBuilder(TypeOffer type, ShowTypeOffer showType, TypeUserMessage messageType)
        {
            Init(type,showType,messageType);
        }

        private string m_EventStr;
        private string m_Description;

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
        /// Resets the built parts and the built flag but keeps the types set by Init.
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
        /// Not guarded by the built flag, yet strings set after Build never reach the cached offer.
        /// </summary>
        public OffersBuilder AddEventStrings(string eventStr, string description)
        {
            m_EventStr = eventStr;
            m_Description = description;
            return this;
        }

        private OffersBuilder MessageConsole()
        {
            return this;
        }

        public OffersBuilder AddInfo(IShow showModule)
        {
            if (isBuild)
                return MessageConsole();
            info = new OfferInfo()
            {
                m_ShowType = showType,
                m_TypeMessage = messageType,
                ShowModule = showModule
            };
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
            offer = new OfferControl(type, info, period, additionalLimited);
            offer.AddEventStrings(m_EventStr, m_Description);
            isBuild = true;
            return offer;
        }
    }
}
