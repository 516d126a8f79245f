/*
 * Opens a serial port at 9600 baud with 8 data bits, no parity and one stop bit, DTR raised, and
 * reads framed packets from it until cancelled or timed out.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Lorbevio.Communications.SerialPorts
{
	class SerialPortWrapper : ICommunicationsDevice
	{
		private SerialPort iSerialPort;
		public SerialPortWrapper(string port)
		{
			iSerialPort = new SerialPort(port, 9600, Parity.None, 8, StopBits.One);
			iSerialPort.Handshake = Handshake.None;;
			iSerialPort.DtrEnable = true;
			iSerialPort.ReadTimeout = 1000;
			iSerialPort.Open();
		}

		public void Close()
		{
			iSerialPort.Close();
		}

		public string ReadExisting()
		{
			return iSerialPort.ReadExisting();
		}

		/// <summary>
		/// Skips bytes until one equals the device byte, then keeps everything through the first
		/// 0xff; for device 0x05 and input 01 05 10 FF it returns 05 10 FF.
		/// </summary>
		public byte[] GetPacket(byte device)
		{
			if (iSerialPort.IsOpen)
			{
				List<byte> b = new List<byte>();
				bool collecting = false;
				byte[] c = new byte[1];
				DateTime started = DateTime.Now;
				while (!Cancel)
				{
					if (iSerialPort.Read(c, 0, 1) == 1)
					{
						if (!collecting && c[0] == device)
						{
							collecting = true;
							b.Add(device);
						}
						else if (collecting)
						{
							b.Add(c[0]);
							if (c[0] == 0xff)			//0xff us always end of record
							{
								return b.ToArray();
							}
						}
					}
					// Each Read throws TimeoutException after one second of silence, so this
					// 20-second limit only fires while bytes keep arriving without a finished
					// packet.
					if (DateTime.Now.Subtract(started).TotalSeconds > 20)		//20 seconds timeout
					{
						throw new TimeoutException();
					}
				}
			}
			// Also returned once Cancel is set, giving an empty array.
			return new byte[0];
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return iSerialPort.Read(buffer, offset, count);
		}

		public bool Write(byte[] buffer, int count)
		{
			iSerialPort.Write(buffer, 0, count);
			return true;
		}

		public bool IsOpen
		{
			get { return iSerialPort.IsOpen; }
		}

		public bool Cancel { get; set; }
	}
}
