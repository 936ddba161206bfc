/*
 * Texts and sprites for main, cancel and accept, plus isAccept and TypeCancel, handed to a message
 * panel.
 */
using UnityEngine;

namespace UserMessages
{
    public class UserMessageUIParams : DefaultUserMessageUIParams
    {
        public string main;
        public string cancel;
        public string accept;
        public Sprite mainSprite;
        public Sprite cancelSprite;
        public Sprite acceptSprite;

        public bool isAccept;
        public TypeSpriteButton TypeCancel;
    }
}
