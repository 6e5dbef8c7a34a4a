using System.IO;

namespace ValvoZa.Data
{
	/// <summary>
	/// Структура описывающая заголовок поля.  
	/// Заголовок имеет размер <see cref="JalleniaFieldHeader.Size"/> байт и содержит признак бинарного поля, 
	/// признак шифрования, признак группы, идентификатор поля.
	/// Примечание: группы полей имеют заголовки аналогичные обычным полям, при этом группы 
	/// <i>старшего уровня</i> (корневые) могут вкладываться в себя.
	/// </summary>
	/// <seealso cref="JalleniaGroupTag"/>
	internal struct JalleniaFieldHeader
	{
		
		/// <summary>
		/// Устанавливает и возвращает длину заголовка в байтах.
		/// </summary>
		public ushort Size
		{
			// This is a struct, so a default instance has Size 0, no binary or group flag and the
			// zero values of its enums until each property is set.
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
		
		/// <summary>
		/// Устанавливает и возвращает true, если поле бинарное, иначе - false.
		/// </summary>
		/// <remarks>
		/// Если поле является бинарным, то создается объект класса <see cref="System.IO.MemoryStream"/>.
		/// </remarks>
		public bool IsBinary
		{
			get
			{
				return this.isBinary;
			}
			set
			{
				this.isBinary = value;
			}
		}
		
		/// <summary>
		/// Устанавливает и возвращает статус шифрования поля.
		/// Если <b>true</b>, то поле находится в зашифрованном состоянии.
		/// </summary>
		/// <remarks>
		/// При работе со стандартным JalleniaStream шифрование не используется, и значение этого 
		/// свойства будет установлено в <b>false</b>.
		/// </remarks>
		public JalleniaFieldEncryption Encryption
		{
			get
			{
				return this.encryption;
			}
			set
			{
				this.encryption = value;
			}
		}
		
		/// <summary>
		/// Устанавливает и возвращает тип записи данных (группа, значение).
		/// </summary>
		public JalleniaGroupTag Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}
		
		/// <summary>
		/// Устанавливает и возвращает идентификатор поля.
		/// </summary>		
		public JalleniaFieldCode Number
		{
			get
			{
				return number;
			}
			set
			{
				number = value;
			}
		}
		
		/// <summary>
		/// Being a struct, the header is copied on assignment. Changing a copy does not update the
		/// original.
		/// </summary>
		private ushort size;
		private bool isBinary;
		private JalleniaFieldEncryption encryption;
		private JalleniaGroupTag tag;
		private JalleniaFieldCode number;
	}
}
