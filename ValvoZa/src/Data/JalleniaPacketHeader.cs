namespace ValvoZa.Data
{
	/// <summary>
	/// Класс описывающий пакетный заголовок.
	/// </summary>
	/// <remarks>
	/// Пакетный заголовок, заголовок пакета, содержит сигнатуру, версию, 
	/// хэш-суммы, номера операции, пакета и позиции.
	/// </remarks>
	/// <seealso cref="JalleniaPacket"/>
	internal class JalleniaPacketHeader
	{
		
		/// <summary>
		/// Создает объект JalleniaPacketHeader и инициализирует его 
		/// соответствующим образом.
		/// </summary>
		public JalleniaPacketHeader()
		{
		}
		
		/// <summary>
		/// Создает объект JalleniaPacketHeader на основе соответствующего содержимого объекта JalleniaPacketHeader.
		/// </summary>
		/// <param name="source">Объект JalleniaPacketHeader, содержимое которого используется для инициализации.</param>
		public JalleniaPacketHeader(JalleniaPacketHeader source) : this()
		{
			// The copy goes through the properties, so the signature and version bytes land in
			// this instance's own arrays. Changing the copy never changes the source.
			this.MajorSignature = source.MajorSignature;
			this.MinorSignature = source.MinorSignature;
			this.DataLength = source.DataLength;
			this.HeaderLength = source.HeaderLength;
			this.MajorVersion = source.MajorVersion;
			this.MinorVersion = source.MinorVersion;
			this.OpCode = source.OpCode;
			this.PacketNumber = source.PacketNumber;
			this.PosNumber = source.PosNumber;
			this.DataCrc = source.DataCrc;
			this.HeaderCrc = source.HeaderCrc;
		}
		
		/// <summary>
		/// Свойство возвращает старший байт сигнатуры.
		/// </summary>
		public byte MajorSignature
		{
			get
			{
				// Index 0 holds the first signature byte and index 1 the second, matching
				// ExpectedMajorSignature and ExpectedMinorSignature.
				return this.signature[0];
			}
			set
			{
				this.signature[0] = value;
			}
		}
		
		/// <summary>
		/// Свойство возвращает младший байт сигнатуры.
		/// </summary>
		public byte MinorSignature
		{
			get
			{
				return this.signature[1];
			}
			set
			{
				this.signature[1] = value;
			}		
		}
				
		/// <summary>
		/// Устанавливает или возвращает размер пакетных данных.
		/// </summary>
		/// <remarks>
		/// Размер пакетных данных определяется как сумма длин полей, находящихся 
		/// в пакете.
		/// </remarks>
		public ushort DataLength
		{
			get
			{
				// This is a ushort, so the summed field lengths of one packet cannot exceed 65535.
				return this.dataLength;
			}
			set
			{
				this.dataLength = value;
			}
		}
	
		/// <summary>
		/// Устанавливает или возвращает длину пакетного заголовка. 
		/// </summary>
		public byte HeaderLength
		{
			get
			{
				// This is a byte. The value expected by default is ExpectedHeaderLength (19).
				return this.headerLength;
			}
			set
			{
				this.headerLength = value;
			}
		}
	
		/// <summary>
		/// Свойство возвращает старший байт номера версии.
		/// </summary>
		public byte MajorVersion
		{
			get
			{
				// Index 0 holds the major version and index 1 the minor version. By default they
				// are 2 and 1.
				return this.version[0];
			}
			set
			{
				this.version[0] = value;
			}
		}
		
		/// <summary>
		/// Свойство возвращает младший байт номера версии.
		/// </summary>
		public byte MinorVersion
		{
			get
			{
				return this.version[1];
			}
			set
			{
				this.version[1] = value;
			}		
		}
		
		/// <summary>
		/// Устанавливает или возвращает код операции.
		/// Код операции определяет действие, которое необходимо выполнить.
		/// </summary>
		/// <seealso cref="JalleniaPacket"/>
		public byte OpCode
		{
			get
			{
				return this.opCode;
			}
			set
			{
				this.opCode = value;
			}
		}
		
		/// <summary>
		/// Устанавливает или возвращает номер пакета.
		/// </summary>
		/// <remarks>
		/// Номер пакета используется в протоколе SMS/JAVA и позволяет 
		/// идентифицировать составной запрос содержащийся в более чем одном  
		/// сообщении SMS. Клиентский пакет может составлять единую последовательность 
		/// вместе с одним или более пакетами, которые имеют одинаковый номер.
		/// Серверное приложение, используя реле-операцию собирает несколько 
		/// сообщений SMS и обрабатывает их как единый клиентский пакет для обеспечения GPRS 
		/// функциональности и выполнения соответствующих действий. Номер пакета 
		/// назначается клиентом и <b>имеет обратный порядок</b>. Первый пакет в серии имеет 
		/// максимальный внутренний номер, последний пакет имеет номер 0.
		/// Например: если составной запрос содержит 2 пакета, то первый пакет имеет номер 1,
		/// второй имеет номер 0. При отправке пакета данное свойство автоматически 
		/// устанавливается клиентским приложением в зависимости от количества пакетов в серии.
		/// Значение свойства для ответного пакета устанавливается сервером. Если ответ
		/// сервера сопровождается информацией для отображения пользователю, то 
		/// в этом случае номер пакета указывает, из какого количества пакетов в ответном
		/// сообщении состоит сгенерированное ими сообщение.
		/// </remarks>
		public ushort PacketNumber
		{
			get
			{
				// The numbering counts down. In a two-packet series the first packet carries 1 and
				// the last carries 0, so 0 marks the end of a series.
				return this.packetNumber;
			}
			set
			{
				this.packetNumber = value;
			}
		}
		
		/// <summary>
		/// Устанавливает или возвращает номер пакета в серии.
		/// </summary>
		/// <remarks>
		/// Номер пакета позиции используется в протоколе SMS/JAVA для идентификации 
		/// порядкового номера SMS в серии SMS сообщений для бешовной связи.
		/// Номер позиции разбиения назначается клиентом.
		/// Значение свойства для ответного пакета устанавливается сервером.
		/// </remarks>
		public ushort PosNumber
		{
			get
			{
				return this.posNumber;
			}
			set
			{
				this.posNumber = value;
			}
		}
		
		/// <summary>
		/// Устанавливает или возвращает хеш-сумму пакетных данных для защиты от 
		/// непреднамеренных помех.
		/// </summary>
		/// <remarks>
		/// В том случае, если в ходе передачи пакета были обнаружены ошибки, принимающая
		/// сторона (клиент или сервер) реагирует в зависимости от действий, которые были 
		/// выполнены до приема пакета. Обычно, если на стороне, обнаружившей ошибку,
		/// существует резервная копия переданных данных, то копия используется для 
		/// повторной передачи недоставленных данных. В противном случае, клиентское приложение
		/// сбрасывает соединение с сервером.
		/// </remarks>
		public uint DataCrc
		{
			get
			{
				return this.dataCrc;
			}
			set
			{
				this.dataCrc = value;
			}
		}
		
		/// <summary>
		/// Устанавливает или возвращает хеш-сумму пакетного заголовка для защиты от непреднамеренных
		/// помех.
		/// </summary>
		/// <remarks>
		/// В том случае, если в ходе передачи пакета были обнаружены ошибки, принимающая
		/// сторона (клиент или сервер) реагирует в зависимости от действий, которые были 
		/// выполнены до приема пакета. Обычно, если на стороне, обнаружившей ошибку,
		/// существует резервная копия переданных данных, то копия используется для 
		/// повторной передачи недоставленных данных. В противном случае, клиентское приложение
		/// сбрасывает соединение с сервером.
		/// </remarks>
		public uint HeaderCrc
		{
			get
			{
				return this.headerCrc;
			}
			set
			{
				this.headerCrc = value;
			}
		}
		
		/// <summary>
		/// Сбрасывает все члены класса JalleniaPacketHeader.
		/// </summary>
		public void Clear(){
			// Clear zeroes the signature, version and header length as well. The constructor
			// presets those to the Expected* constants, so a cleared header no longer carries them
			// until they are set again.
			this.signature[0] = (byte)0;
			this.signature[1] = (byte)0;
			this.dataLength = 0;
			this.headerLength = 0;
			this.version[0] = 0;
			this.version[1] = 0;
			this.opCode = 0;
			this.packetNumber = 0;
			this.posNumber = 0;
			this.headerCrc = 0;
			this.dataCrc = 0;
		}
		
		/// <summary>
		/// Первый байт сигнатуры 0xFC.
		/// </summary>
		public const byte ExpectedMajorSignature = 0xFC; // 252
		/// <summary>
		/// Второй байт сигнатуры 0xE2.
		/// </summary>
		public const byte ExpectedMinorSignature = 0xE2; // 226
		/// <summary>
		/// Поддерживаемая версия 2.
		/// </summary>
		public const byte ExpectedMajorVersion = 2;
		/// <summary>
		/// Подверсия последнего издания 1.
		/// </summary>
		public const byte ExpectedMinorVersion = 1;
		
		/// <summary>
		/// Длина заголовка пакета - 19 байт.
		/// </summary>
		public const byte ExpectedHeaderLength = 19;
		
		/// <summary>
		/// Позиция контрольной суммы в заголовке. Смещение 11.
		/// </summary>
		public const int HeaderCrcPosition = 11;
	
		/// <summary>
		/// Позиция контрольной суммы пакетных данных. Смещение 15.
		/// </summary>
		public const int DataCrcPosition = 15;
		
		/// <summary>
		/// A new header starts with the expected signature, version and 19-byte header length, and
		/// every other member is zero.
		/// </summary>
		private ushort dataLength = 0;
		private byte opCode = 0; 
		private ushort packetNumber = 0;
		private ushort posNumber = 0;
		private uint headerCrc = 0;
		private uint dataCrc = 0;
		/// <summary>
		/// The arrays are readonly per instance and never replaced. Only their two bytes are
		/// written, which keeps MajorSignature/MinorSignature and MajorVersion/MinorVersion in step
		/// with the array slots.
		/// </summary>
		private readonly byte[] signature =	new byte[] { ExpectedMajorSignature, ExpectedMinorSignature };
		private readonly byte[] version = new byte[] { ExpectedMajorVersion, ExpectedMinorVersion };
		private byte headerLength = ExpectedHeaderLength;
	}
}
