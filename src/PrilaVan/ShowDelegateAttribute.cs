using System;
using UnityEngine;

namespace PrilaVan
{
    /// <summary>
    /// Inspector hint for a FuncEvent field: its label and which parts of it are shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ShowDelegateAttribute : PropertyAttribute
    {
        public readonly string Label;
        public readonly bool ShowTarget;
        public readonly bool ShowParameters;

        public ShowDelegateAttribute(string label, bool showTarget, bool showParameters)
        {
            Label = label;
            ShowTarget = showTarget;
            ShowParameters = showParameters;
        }
    }
}
