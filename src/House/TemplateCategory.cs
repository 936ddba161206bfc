using System;
using System.Collections.Generic;

namespace House
{
	/// <summary>
	/// Шаблон, определяющий поля и методы для всех категорий.
	/// </summary>
	[Serializable]
	public abstract class TemplateCategory<T> : IdentifierClass
    {
		/// <summary>
		/// Renaming these public fields changes their serialized names.
		/// </summary>
		public int Available;
        public int Visible;
        public List<T> Models;

        public abstract void Init();
	}
}
