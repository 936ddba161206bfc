/*
 * The scope HUD that SniperRifleControl passes itself to through Init. Init caches the first child
 * as the sight's internal parent and listens for state changes. The On state shows the panel and
 * moves the sight under the external parent, and any other state hides the panel and moves the
 * sight back. Slider moves go to Control.OnSliderUpdate, while the control pushes the multiplier
 * text and slider value back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Weapons
{
    public class SniperRifleUI : MonoBehaviour
    {
        SniperRifleControl Control;
        [Header("UI:")]       
        public Slider ZoomRifleSlider;
        public Text ZoomText;
        float prevValue;
        [SerializeField] Transform m_SniperPanelSight;
        [SerializeField] Transform m_SniperExternalParent;
        Transform m_SniperInternalParent;

        private void OnChangeState(SniperControlState state)
        {
            gameObject.SetActive(state == SniperControlState.On);
            // With worldPositionStays false, the sight keeps its local layout under each parent.
            m_SniperPanelSight.SetParent(state == SniperControlState.On ? m_SniperExternalParent : m_SniperInternalParent, false);

            if (state == SniperControlState.Off)
                ZoomRifleSlider.value = 0;
        }
        public void Init(SniperRifleControl control)
        {
            m_SniperInternalParent = transform.GetChild(0);

            Control = control;
            Control.OnChangeState += OnChangeState;

            // The slider listener is attached only when ZoomText is assigned.
            if (ZoomText != null)
            {
                ZoomRifleSlider.onValueChanged.AddListener(SliderUpdate);
                ZoomText.text = "1.0";
            }
        }
        public void SetMultiplierZoom(float zoom)
        {
            // The "0.0" format gives one decimal, so 1.5 shows as "1.5" and 3 as "3.0".
            ZoomText.text = zoom.ToString("0.0");
        }
        public void SetSliderValue(float value)
        {
            ZoomRifleSlider.value = value;
        }
        void SliderUpdate(float value)
        {
            Control.OnSliderUpdate(value);
        }
    }
}
