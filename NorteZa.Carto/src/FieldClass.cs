namespace NorteZa.Carto
{
	/// <summary>
	/// 字段类。
	/// </summary>
	/// <remarks>描述字段的类型及名称。</remarks>
	public class FieldClass : IField
	{
		/// <summary>
		/// 字段类型
		/// </summary>
		protected internal FieldType _Type;

		/// <summary>
		/// 字段名称
		/// </summary>
		protected internal string _Name;

		/// <summary>
		/// 字段类构造函数。
		/// </summary>
		public FieldClass()
		{
			// A default field has no type and an empty name until built through the internal
			// constructor.
			this._Type = FieldType.NotType;
			this._Name = "";
		}

		/// <summary>
		/// 字段类构造函数。
		/// </summary>
		protected internal FieldClass(
			FieldType Type,	//字段类型
			string Name		//字段名称
			)
		{
			// Type and name are fixed at construction; the interface exposes only getters.
			this._Type = Type;
			this._Name = Name;
		}

		#region IField 成员

		/// <summary>
		/// 字段类型
		/// </summary>
		FieldType IField.Type
		{
			get
			{
				return this._Type;
			}
		}

		/// <summary>
		/// 字段名称
		/// </summary>
		string IField.Name
		{
			get
			{
				return this._Name;
			}
		}
		#endregion
	}
}
