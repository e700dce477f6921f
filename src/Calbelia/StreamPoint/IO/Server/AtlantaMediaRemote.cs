/*
 * Drives a Bluetooth media remote with a display by turning device operations into SagaPacket
 * messages passed to the base class's Send. Most operations come in pairs: a Begin method that
 * builds and queues one packet, and a blocking wrapper that calls it and then Flush. Queries
 * instead go through a request type's BeginRequest, Flush and EndRequest. Device settings are
 * global parameters addressed by numeric ids, read with GetGlobalParameter and written with
 * BeginSetGlobalParameter. Pairing state lives in m_paired and changes only through interlocked
 * exchanges, and DispatchSagaNotification turns incoming notifications into queued events.
 */
namespace Calbelia.StreamPoint.IO.Server
{
	using System;
	using System.Drawing;
	using System.Text;
	using EventNumbers = Calbelia.StreamPoint.IO.Atlanta.SendEventToken;
	using Calbelia.Collections;
	using static Calbelia.Delegates;
	using Calbelia.Diagnostics;
	using Calbelia.Diagnostics.DesignByContract;
	using Calbelia.IO;
	using Calbelia.IO.Bluetooth;
	using Calbelia.IO.Hidpp;
	using Calbelia.Khal.Proxy;
	using Calbelia.StreamPoint.IO.Atlanta;

	/// <summary>
	/// Only m_btMaster survives serialization; m_paired is marked NonSerialized, so a deserialized
	/// instance starts with it at 0 and reports unpaired until GotoPaired runs again.
	/// </summary>
	[Serializable]
	internal class AtlantaMediaRemote : KhalSagaDevice, IBluetoothSlave, IAtlantaMediaRemote, INavigator
	{
		/// <summary>
		/// Same index that Unlink passes explicitly, and what the DeviceIndex override returns.
		/// </summary>
		internal const DeviceIndex HidppDeviceIndex = DeviceIndex.BluetoothDevice3;

		private IBluetoothMaster	m_btMaster;
		[NonSerialized]
		private int					m_paired;

		public AtlantaMediaRemote( Calbelia.Khal.Proxy.Device proxy, IDeviceId id ) : base( proxy, id )
		{
			// Init throws DeviceNotAvailableException when the parent lookup yields no
			// IBluetoothMaster. The cast of proxy to the wrapper Device type throws
			// InvalidCastException for any other proxy type.
			Init( GetMaster(proxy), ((Calbelia.Khal.Wrapper.Device)proxy).Name );

			Log.LogMethodEntryId( this );
		}

		public AtlantaMediaRemote( IBluetoothMaster master, IDeviceId id ) : base( id )
		{
			Init( master, "Media Keyboard (AtlantaMediaRemote)" );

			Log.LogMethodEntryId( this );
		}

		public override void SubscribeEvent( int id, RemoteEvent handler )
		{
			// Register first, then replay current state. A handler subscribing to Paired while
			// already paired, or to Unpaired while unpaired, is invoked at once, so late
			// subscribers do not miss the state they wait for.
			base.SubscribeEvent( id, handler );

			try
			{
				switch ( (BluetoothEvent) id )
				{
					case BluetoothEvent.Paired:
					{
						if ( this.IsPaired )
						{
							Invoke( SubscriptionQueue, handler, id, this );
						}

						break;
					}

					case BluetoothEvent.Unpaired:
					{
						if ( !this.IsPaired )
						{
							Invoke( SubscriptionQueue, handler, id, this );
						}

						break;
					}
				}
			}
			catch ( DeviceNotAvailableException )
			{
				// Ignore...
			}
		}
		
		/// <summary>
		/// On a freshly constructed instance Init has already set m_paired to 1, so
		/// GotoPaired(false) is a no-op. It raises Paired, directly rather than through
		/// EventsQueue, only when the flag is still 0, as after deserialization.
		/// </summary>
		protected override bool OnPreConnected()
		{
			try
			{
				if ( base.OnPreConnected() )
				{
					// Re-resolves the master from the proxy's parent, replacing whatever value was
					// held before.
					m_btMaster = GetMaster( this.KhalProxy );
					this.GotoPaired( false );

					return true;
				}
			}
			catch ( DeviceNotAvailableException )
			{
				// Ignore...
			}

			return false;
		}

		protected override bool OnPreRunning()
		{
			try
			{
				if ( base.OnPreRunning() )
				{
					// Returns true once the enable packet has been queued; completion arrives
					// later as StartNotificationsCompleted through DispatchSagaNotification.
					this.BeginStartNotifications();
					return true;
				}
			}
			catch ( DeviceNotAvailableException )
			{
				// Ignore...
			}

			return false;
		}

		internal override DeviceIndex DeviceIndex
		{
			get{ return HidppDeviceIndex; }
		}

		protected override void DispatchSagaNotification( SagaPacket packet )
		{
			// Maps device notification tokens to events raised asynchronously on EventsQueue.
			// Tokens not listed are dropped without any event.
			switch ( (SagaToken)packet.Token )
			{
				case SagaToken.VirtualMemoryManagementEnable:
				{
					this.BeginRaiseEvent( this.EventsQueue, (int) BluetoothEvent.StartNotificationsCompleted, this, EventArgs.Empty );
					break;
				}

				case SagaToken.VirtualMemoryPageFault:
				{
					this.BeginRaiseEvent( this.EventsQueue, (int) BluetoothEvent.PageFault, this, new PageFaultArgs( packet ) );
					break;
				}

				// All four generic event tokens raise the same GenericEvent; subscribers tell them
				// apart from the packet carried in EventReceivedArgs.
				case SagaToken.DeviceEvent1Model:
				case SagaToken.DeviceEvent2Model:
				case SagaToken.DeviceEvent4Model:
				case SagaToken.DeviceEvent5Model:
				{
					this.BeginRaiseEvent( this.EventsQueue, (int) BluetoothEvent.GenericEvent, this, new Atlanta.EventReceivedArgs( packet ) );
					break;
				}
			}
		}

		#region IBluetoothSlave Members

		Address IBluetoothDevice.Address
		{
			get{ return ((BluetoothDeviceId) this.Id).Address; }
		}

		public IBluetoothMaster Master
		{
			get{ return m_btMaster; }
		}

		public bool IsPaired
		{
			get{ return ( m_paired != 0 ); }
		}

		public bool HasUnlinkSupport
		{
			get{ return true; }
		}

		void IBluetoothSlave.Unlink( int delayBeforeReconnect )
		{
			// Holding SyncIo keeps the unlink from interleaving with other I/O that takes the same
			// lock.
			lock ( this.SyncIo )
			{
				KhalProxy.Unlink( ((IBluetoothDevice) this).Address, DeviceIndex.BluetoothDevice3, delayBeforeReconnect );
			}
		}

		#endregion

		#region IAtlantaMediaRemote Members

		public void StartNotifications()
		{
			// Each blocking member below follows this shape: the Begin method queues the packet
			// and Flush pushes it out before returning.
			BeginStartNotifications();
			Flush();
		}

		public void Restart()
		{
			BeginRestart();
			Flush();
		}

		public void InvalidateAllPhysicalPages()
		{
			BeginInvalidateAllPhysicalPages();
			Flush();
		}

		public void InvalidatePhysicalPage( int physicalBaseAddress )
		{
			BeginInvalidatePhysicalPage( physicalBaseAddress );
			Flush();
		}

		public void ValidatePhysicalPage( int physicalBaseAddress, int virtualBaseAddress )
		{
			BeginValidatePhysicalPage( physicalBaseAddress, virtualBaseAddress );
			Flush();
		}

		public void RenderBitmap( Rectangle bounds, byte[] bitmapData )
		{
			BeginRenderBitmap( bounds, bitmapData );
			Flush();
		}

		public void WriteByte( int physicalBaseAddress, int offset, byte value )
		{
			BeginWriteByte( physicalBaseAddress, offset, value );
			Flush();
		}

		public void WriteData( int physicalBaseAddress, int offset, byte[] data )
		{
			BeginWriteData( physicalBaseAddress, offset, data );
			Flush();
		}

		public byte[] ReadData( int physicalBaseAddress, int offset, int length )
		{
			Log.MethodEntryId( this, physicalBaseAddress, offset, length );

			// BeginRequest, Flush and EndRequest run in that order inside using, so the request is
			// disposed even when EndRequest throws.
			using ( ISagaRequest request = Atlanta.ReadData.BeginRequest( this, physicalBaseAddress, offset, length ) )
			{
				Flush();
				return Atlanta.ReadData.EndRequest( request );
			}
		}

		public void Prompt( Point location, string message )
		{
			BeginPrompt( location, message );
			Flush();
		}

		public void Prompt( TextItem[] items )
		{
			BeginPrompt( items );
			Flush();
		}

		public byte[] Ping( byte[] data )
		{
			if ( Log.IsInfoEnabled )
			{
				Log.MethodEntryId( this, ArrayServices.ToString( data ) );
			}

			using ( ISagaRequest request = Atlanta.Ping.BeginRequest( this, data ) )
			{
				Flush();
				return Atlanta.Ping.EndRequest( request );
			}
		}

		public DeviceCapabilities GetDeviceCapabilities()
		{
			Log.MethodEntryId( this );

			using ( ISagaRequest request = DeviceCapabilities.BeginRequest( this ) )
			{
				Flush();

				DeviceCapabilities capabilities = DeviceCapabilities.EndRequest( request );

				if ( Log.IsInfoEnabled )
				{
					Log.MethodExitId( this, capabilities );
				}

				return capabilities;
			}
		}

		public VmCapabilities GetVmCapabilities()
		{
			Log.MethodEntryId( this );

			using ( ISagaRequest request = VmCapabilities.BeginRequest( this ) )
			{
				Flush();
				return VmCapabilities.EndRequest( request );
			}
		}

		public VirtualBaseAddress GetVirtualBaseAddress( int physicalBaseAddress )
		{
			Log.MethodEntryId( this, physicalBaseAddress );

			using ( ISagaRequest request = VirtualBaseAddress.BeginRequest( this, physicalBaseAddress ) )
			{
				Flush();
				return VirtualBaseAddress.EndRequest( request );
			}
		}

		public PhysicalBaseAddress GetPhysicalBaseAddress( int virtualBaseAddress )
		{
			Log.MethodEntryId( this, virtualBaseAddress );

			using ( ISagaRequest request = PhysicalBaseAddress.BeginRequest( this, virtualBaseAddress ) )
			{
				Flush();
				return PhysicalBaseAddress.EndRequest( request );
			}
		}

		public void DfuChipErase()
		{
			Log.MethodEntryId( this );

			using ( ISagaRequest request = Atlanta.DfuChipErase.BeginRequest( this ) )
			{
				Flush();
				Atlanta.DfuChipErase.EndRequest( request );
			}
		}

		public void DfuSetFwValidFlag( bool fwValid )
		{
			Log.MethodEntryId( this, fwValid );

			// hack // uat hack
			Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( "Software\\Calbelia\\StreamPoint\\CurrentVersion\\DfuTest\\", true );
			if ( regkey != null )
			{
				// If the per-user key exists and PcControlMode converts to true, DfuMode is stored
				// as the inverse of fwValid; for example, true stores the string "False". This
				// happens before the device request is sent. Convert.ToBoolean throws
				// FormatException on a string other than true or false.
				object pcControl = regkey.GetValue( "PcControlMode" );
				if ( pcControl != null && Convert.ToBoolean( pcControl ) )
				{
					regkey.SetValue( "DfuMode", (!fwValid).ToString() );
				}
			}

			using ( ISagaRequest request = Atlanta.DfuSetFwValidFlag.BeginRequest( this, fwValid ) )
			{
				Flush();
				Atlanta.DfuSetFwValidFlag.EndRequest( request );
			}
		}

		public void DfuWriteBlock( MemoryBlock memoryBlock )
		{
			if ( Log.IsInfoEnabled )
			{
				Log.MethodEntryId( this, memoryBlock );
			}

			using ( ISagaRequest request = Atlanta.DfuWriteBlock.BeginRequest( this, memoryBlock ) )
			{
				Flush();
				Atlanta.DfuWriteBlock.EndRequest( request );
			}
		}

		public MemoryBlock DfuReadBlock( MemoryLocation memoryLocation, int length )
		{
			if ( Log.IsInfoEnabled )
			{
				Log.MethodEntryId( this, memoryLocation, length );
			}

			using ( ISagaRequest request = Atlanta.DfuReadBlock.BeginRequest( this, memoryLocation, length ) )
			{
				Flush();

				MemoryBlock memoryBlock = Atlanta.DfuReadBlock.EndRequest( request );

				if ( Log.IsInfoEnabled )
				{
					Log.MethodExitId( this, memoryBlock );
				}

				return memoryBlock;
			}
		}

		public byte[] GetGlobalParameter( int id )
		{
			Log.MethodEntryId( this, id );

			using ( ISagaRequest request = GlobalParameter.BeginRequest( this, id ) )
			{
				Flush();
				return GlobalParameter.EndRequest( request );
			}
		}

		public void SetGlobalParameter( int id, int value )
		{
			BeginSetGlobalParameter( id, value );
			Flush();
		}

		public void SetGlobalParameter( int id, byte value )
		{
			BeginSetGlobalParameter( id, value );
			Flush();
		}

		public void SetStatusBarChar( int charIndex, byte character )
		{
			BeginSetStatusBarChar( charIndex, character );
			Flush();
		}

		public PlayStatus PlayStatus
		{
			get
			{
				Log.MethodEntryId( this );
				// Each getter in this region reads one global parameter and takes its first byte,
				// so an empty reply throws IndexOutOfRangeException. Parameter 0 backs PlayStatus,
				// the same id BeginSetPlayStatus writes.
				return (PlayStatus) GetGlobalParameter( 0 )[0];
			}
			set
			{
				BeginSetPlayStatus( value );
				Flush();
			}
		}

		public MuteStatus MuteStatus
		{
			get
			{
				Log.MethodEntryId( this );
				return (MuteStatus) GetGlobalParameter( 8 )[0];
			}
			set
			{
				BeginSetMuteStatus( value );
				Flush();
			}
		}

		public bool Mute
		{
			// Not cached: every read costs a device round trip through MuteStatus, which reads
			// parameter 8.
			get{ return ( this.MuteStatus == MuteStatus.Mute ); }
			set
			{
				BeginMute( value );
				Flush();
			}
		}

		public int VolumeLevel
		{
			get
			{
				Log.MethodEntryId( this );
				int value = this.GetGlobalParameter( 1 )[0];
				// The reply is checked against the bounds 0 and 64, the same bounds
				// BeginSetVolumeLevel asserts before writing parameter 1.
				Assert.InRange( value, "volume", 0, 64 );

				return value;
			}
			set
			{
				BeginSetVolumeLevel( value );
				Flush();
			}
		}

		public int LcdContrast
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 2 )[0];
			}
			set
			{
				BeginSetLcdContrast( value );
				Flush();
			}
		}

		public LcdMode LcdMode
		{
			get
			{
				Log.MethodEntryId( this );
				// Parameter 3 is a single byte wrapped in LcdMode; the setter casts LcdMode back
				// to byte for BeginSetGlobalParameter.
				return new LcdMode( this.GetGlobalParameter( 3 )[0] );
			}
			set
			{
				BeginSetLcdMode( value );
				Flush();
			}
		}

		public int LcdLightGreyLevel
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 4 )[0];
			}
			set
			{
				BeginSetLcdLightGreyLevel( value );
				Flush();
			}
		}

		public int LcdDarkGreyLevel
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 5 )[0];
			}
			set
			{
				BeginSetLcdDarkGreyLevel( value );
				Flush();
			}
		}

		public int LcdWhiteLevel
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 6 )[0];
			}
			set
			{
				BeginSetLcdWhiteLevel( value );
				Flush();
			}
		}

		public int LcdBlackLevel
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 7 )[0];
			}
			set
			{
				BeginSetLcdBlackLevel( value );
				Flush();
			}
		}

		public int LcdDisplayLightDuration
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 15 )[0];
			}
			set
			{
				BeginSetLcdDisplayLightDuration( value );
				Flush();
			}
		}

		public int Duration
		{
			get
			{
				Log.MethodEntryId( this );
				int value = this.GetGlobalParameter( 10 )[0];
				Assert.InRange( value, "duration", 0, 128 );

				return value;
			}
			set
			{
				BeginSetDuration( value );
				Flush();
			}
		}

		public int PositionTimeMinutes
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 11 )[0];
			}
			set
			{
				BeginSetPositionTimeMinutes( value );
				Flush();
			}
		}

		public int PositionTimeSeconds
		{
			get
			{
				Log.MethodEntryId( this );
				int value = this.GetGlobalParameter( 12 )[0];
				// Seconds are checked against 0 and 59, matching BeginSetPositionTimeSeconds;
				// minutes (parameter 11) carry no such check.
				Assert.InRange( value, "PositionTimeSeconds", 0, 59 );

				return value;
			}
			set
			{
				BeginSetPositionTimeSeconds( value );
				Flush();
			}
		}

		public int KeypadBacklight
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 13 )[0];
			}
			set
			{
				BeginSetKeypadBacklight( value );
				Flush();
			}
		}

		public int SleepTimeout
		{
			get
			{
				Log.MethodEntryId( this );
				return this.GetGlobalParameter( 14 )[0];
			}
			set
			{
				BeginSetSleepTimeout( value );
				Flush();
			}
		}

		public int StatusBarTextLength
		{
			get
			{
				Log.MethodEntryId( this );
				// Parameter 16 holds the status bar length; the characters themselves sit in
				// parameters 17 to 31 (see BeginSetStatusBarChar).
				return this.GetGlobalParameter( 16 )[0];
			}
			set
			{
				BeginSetStatusBarTextLength( value );
				Flush();
			}
		}

		/// <summary>
		/// Sends an event to be dispatched by the device.
		/// </summary>
		/// <param name="eventId">Id of the event to be sent</param>
		/// <see cref="EventNumbers"/>
		public void SendEvent( int eventId )
		{
			BeginSendEvent( eventId );
			Flush();
		}

		public void SendEvent( int eventId, byte byte1 )
		{
			BeginSendEvent( eventId, byte1 );
			Flush();
		}

		public void SendEvent( int eventId, byte byte1, byte byte2 )
		{
			BeginSendEvent( eventId, byte1, byte2 );
			Flush();
		}

		public void SendEvent( int eventId, byte[] data )
		{
			BeginSendEvent( eventId, data );
			Flush();
		}

		public void OpenParent()
		{
			BeginOpenParent();
			Flush();
		}

		public void OpenSelected()
		{
			BeginOpenSelected();
			Flush();
		}

		public void SelectPrevious()
		{
			BeginSelectPrevious();
			Flush();
		}

		public void SelectNext()
		{
			BeginSelectNext();
			Flush();
		}

		public void Redraw()
		{
			this.BeginRedraw();
			Flush();
		}

		public void DisplayVolume()
		{
			this.BeginDisplayVolume();
			Flush();
		}

		public void VolumeUp()
		{
			this.BeginVolumeUp();
			Flush();
		}

		public void VolumeDown()
		{
			this.BeginVolumeDown();
			Flush();
		}

		public void PowerOff()
		{
			Log.LogMethodEntryId( this );
			this.BeginPowerOff();
			Flush();
			Log.LogMethodExitId( this );
		}

		public void ScrollNormal()
		{
			this.BeginScrollNormal();
			Flush();
		}

		public void Light( bool on )
		{
			this.BeginLight( on );
			Flush();
		}

		public void Light( int duration )
		{
			this.BeginLight( duration );
			Flush();
		}

		public void SwitchMode( Mode mode )
		{
			this.BeginSwitchMode( mode );
			Flush();
		}

		public void OpenItem( int virtualAddress )
		{
			this.BeginOpenItem( virtualAddress );
			Flush();
		}

		public void ScrollFast( int virtualAddress )
		{
			this.BeginScrollFast( virtualAddress );
			Flush();
		}

		#endregion

		#region Saga Requests Begin Methods

		public void BeginStartNotifications()
		{
			Log.MethodEntryId( this );
			// Every Begin method in this region builds exactly one packet, or delegates to another
			// Begin method, and calls Send without flushing. Callers can queue several and flush
			// once.
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryStatusModel.EnableToken );
			Send( packet );
		}

		public void BeginRestart()
		{
			Log.MethodEntryId( this );
			SagaPacket packet = new SagaPacket( (byte) DeviceStatusModel.Restart );
			Send( packet );
		}

		public void BeginInvalidateAllPhysicalPages()
		{
			Log.MethodEntryId( this );
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryManagementModel.InvalidateAllPhysicalPages );
			Send( packet );
		}

		public void BeginInvalidatePhysicalPage( int physicalBaseAddress )
		{
			Log.MethodEntryId( this, physicalBaseAddress );
			// Convert.ToByte throws OverflowException for any address outside 0 to 255, so only
			// one-byte page numbers can be sent.
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryStatusModel.InvalidatePhysicalPhysicalAccess, Convert.ToByte( physicalBaseAddress ) );
			Send( packet );
		}

		public void BeginValidatePhysicalPage( int physicalBaseAddress, int virtualBaseAddress )
		{
			Log.MethodEntryId( this, physicalBaseAddress, virtualBaseAddress );
			// Payload is the physical page byte, then the virtual address high and low bytes. For
			// example, physical 3 and virtual 0x1234 give 03 12 34. Bits above 16 in the virtual
			// address are masked off, while a physical address above 255 throws.
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryManagementModel.ValidatePhysicalPage, Convert.ToByte( physicalBaseAddress ), Convert.ToByte(virtualBaseAddress >> 8 & 0xFF ), Convert.ToByte(virtualBaseAddress & 0xFF) );
			Send( packet );
		}

		public void BeginRenderBitmap( Rectangle bounds, byte[] bitmapData )
		{
			if ( Log.IsInfoEnabled )
			{
				Log.MethodEntryId( this, bounds, ArrayServices.ToString( bitmapData ) );
			}

			// All four bounds must fit in one byte each, because they become the four header bytes
			// below.
			Assert.InRange( bounds.Left, "left", 0, 255 );
			Assert.InRange( bounds.Top, "top", 0, 255 );
			Assert.InRange( bounds.Width, "width", 0, 255 );
			Assert.InRange( bounds.Height, "height", 0, 255 );

			// Payload is left, top, width, height, then the bitmap bytes unchanged. A 16-byte
			// bitmap yields a 20-byte payload.
			byte[] data = new byte[4 + bitmapData.Length];
			data[0] = Convert.ToByte( bounds.Left );
			data[1] = Convert.ToByte( bounds.Top );
			data[2] = Convert.ToByte( bounds.Width );
			data[3] = Convert.ToByte( bounds.Height );
			bitmapData.CopyTo( data, 4 );

			SagaPacket packet = new SagaPacket( (byte) DisplayDriverModel.RenderBitmapToDisplayMem, data );
			Send( packet );
		}

		public void BeginWriteByte( int physicalBaseAddress, int offset, byte value )
		{
			Log.MethodEntryId( this, physicalBaseAddress, offset, value );
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryManagementModel.WriteByte, Convert.ToByte(physicalBaseAddress), Convert.ToByte(offset), value );
			Send( packet );
		}

		public void BeginWriteData( int physicalBaseAddress, int offset, byte[] data )
		{
			if ( Log.IsInfoEnabled )
			{
				Log.MethodEntryId( this, physicalBaseAddress, offset, ArrayServices.ToString( data ) );
			}

			// The write must fit inside one 256-byte page: with 10 data bytes the offset may go
			// only up to 246.
			Assert.InRange( data.Length, "data.Length", 0, 256 );
			Assert.InRange( offset, "offset", 0, 256 - data.Length );

			// Two header bytes, page and offset, precede the data.
			byte[] sagaData = new byte[2 + data.Length];
			sagaData[0] = Convert.ToByte( physicalBaseAddress );
			sagaData[1] = Convert.ToByte( offset );
			data.CopyTo( sagaData, 2 );

			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryManagementModel.WriteData, sagaData );
			Send( packet );
		}

		public void BeginPrompt( Point location, string message )
		{
			Log.MethodEntry( this, location, message );
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryManagementModel.WriteDataBuffers, CreateSagaPayload( new TextItem( location, message ) ) );
			Send( packet );
		}

		public void BeginPrompt( TextItem[] items )
		{
			Log.MethodEntry( this );
			SagaPacket packet = new SagaPacket( (byte) VirtualMemoryManagementModel.WriteDataBuffers, CreateSagaPayload( items ) );
			Send( packet );
		}

		public void BeginSetGlobalParameter( int id, int value )
		{
			// Narrows to a byte with Convert.ToByte, so a value such as 300 or -1 throws
			// OverflowException instead of being truncated.
			BeginSetGlobalParameter( id, Convert.ToByte( value ) );
		}

		public void BeginSetGlobalParameter( int id, byte value )
		{
			Log.MethodEntry( this, id, value );
			// Payload is the parameter id byte, then the value byte; ids above 255 throw in
			// Convert.ToByte.
			SagaPacket packet = new SagaPacket( (byte) DeviceConfigurationModel.SetGlobalEmul, Convert.ToByte( id ), value );
			Send( packet );
		}

		public void BeginSetPlayStatus( PlayStatus playStatus )
		{
			this.BeginSetGlobalParameter( 0, (int) playStatus );
		}

		public void BeginSetMuteStatus( MuteStatus muteStatus )
		{
			this.BeginSetGlobalParameter( 8, (int) muteStatus );
		}

		public void BeginMute( bool mute )
		{
			// True maps to MuteStatus.Mute and false to Unmute, both written as parameter 8.
			this.BeginSetMuteStatus( mute ? MuteStatus.Mute : MuteStatus.Unmute );
		}

		public void BeginSetVolumeLevel( int volumeLevel )
		{
			Assert.InRange( volumeLevel, "volumeLevel", 0, 64 );
			this.BeginSetGlobalParameter( 1, volumeLevel );
		}

		public void BeginSetLcdContrast( int lcdContrast )
		{
			this.BeginSetGlobalParameter( 2, lcdContrast );
		}

		public void BeginSetLcdMode( LcdMode lcdMode )
		{
			this.BeginSetGlobalParameter( 3, (byte) lcdMode );
		}

		public void BeginSetLcdLightGreyLevel( int lcdLightGreyLevel )
		{
			this.BeginSetGlobalParameter( 4, lcdLightGreyLevel );
		}

		public void BeginSetLcdDarkGreyLevel( int lcdDarkGreyLevel )
		{
			this.BeginSetGlobalParameter( 5, lcdDarkGreyLevel );
		}

		public void BeginSetLcdWhiteLevel( int lcdWhiteLevel )
		{
			this.BeginSetGlobalParameter( 6, lcdWhiteLevel );
		}

		public void BeginSetLcdBlackLevel( int lcdBlackLevel )
		{
			this.BeginSetGlobalParameter( 7, lcdBlackLevel );
		}

		public void BeginSetLcdDisplayLightDuration( int lcdDisplayLightDuration )
		{
			this.BeginSetGlobalParameter( 15, lcdDisplayLightDuration );
		}

		public void BeginSetDuration( int duration )
		{
			Assert.InRange( duration, "duration", 0, 128 );
			this.BeginSetGlobalParameter( 10, duration );
		}

		public void BeginSetPositionTimeMinutes( int positionTimeMinutes )
		{
			this.BeginSetGlobalParameter( 11, positionTimeMinutes );
		}

		public void BeginSetPositionTimeSeconds( int positionTimeSeconds )
		{
			Assert.InRange( positionTimeSeconds, "positionTimeSeconds", 0, 59 );
			this.BeginSetGlobalParameter( 12, positionTimeSeconds );
		}

		public void BeginSetKeypadBacklight( int keypadBacklight )
		{
			this.BeginSetGlobalParameter( 13, keypadBacklight );
		}

		public void BeginSetSleepTimeout( int sleepTimeout )
		{
			this.BeginSetGlobalParameter( 14, sleepTimeout );
		}

		public void BeginSetStatusBarTextLength( int statusBarTextLength )
		{
			// Allows up to 15 characters, matching the 15 character slots that
			// BeginSetStatusBarChar addresses.
			Assert.InRange( statusBarTextLength, "statusBarTextLength", 0, 15 );
			this.BeginSetGlobalParameter( 16, statusBarTextLength );
		}

		public void BeginSetStatusBarChar( int charIndex, byte character )
		{
			Assert.InRange( charIndex, "charIndex", 0, 14 );
			// Character slots start at parameter 17, so charIndex 0 to 14 maps to ids 17 to 31. Id
			// 32 is taken by the waiting screen flag.
			this.BeginSetGlobalParameter( 17 + charIndex, character );
		}

		public void BeginShowWaitingScreen()
		{
			// Parameter 32 set to 1 shows the waiting screen; BeginHideWaitingScreen writes 0.
			this.BeginSetGlobalParameter( 32, 1 );
		}

		public void BeginHideWaitingScreen()
		{
			this.BeginSetGlobalParameter( 32, 0 );
		}

		public void BeginSendEvent( int eventId )
		{
			Log.MethodEntryId( this, eventId );
			SagaPacket packet = new SagaPacket( (byte) DeviceEvent1Model.SoftKeysGenericEventOne, System.Convert.ToByte( eventId ) );
			Send( packet );
		}

		public void BeginSendEvent( int eventId, byte byte1 )
		{
			Log.MethodEntryId( this, eventId, byte1 );
			SagaPacket packet = new SagaPacket( (byte) DeviceEvent2Model.SoftKeysGenericEventTwo, System.Convert.ToByte( eventId ), byte1 );
			Send( packet );
		}

		public void BeginSendEvent( int eventId, byte byte1, byte byte2 )
		{
			Log.MethodEntryId( this, eventId, byte1, byte2 );
			SagaPacket packet = new SagaPacket( (byte) DeviceEvent5Model.SoftKeysGenericEventFive, System.Convert.ToByte( eventId ), byte1, byte2 );
			Send( packet );
		}

		public void BeginSendEvent( int eventId, byte[] data )
		{
			if ( Log.IsInfoEnabled )
			{
				Log.MethodEntryId( this, eventId, ArrayServices.ToString( data ) );
			}

			// Picks the packet form by payload length: 0, 1 and 2 extra bytes reuse the fixed-size
			// overloads. Longer data uses the buffer form, with the event id prepended.
			switch ( data.Length )
			{
				case 0:
				{
					this.BeginSendEvent( eventId );
					break;
				}
				case 1:
				{
					this.BeginSendEvent( eventId, data[0] );
					break;
				}
				case 2:
				{
					this.BeginSendEvent( eventId, data[0], data[1] );
					break;
				}
				default:
				{
					// A 3-byte address from BeginOpenItem becomes a 4-byte payload: the event id
					// followed by the three address bytes.
					byte[] sagaData = new byte[data.Length + 1];
					sagaData[0] = Convert.ToByte( eventId );
					data.CopyTo( sagaData, 1 );

					SagaPacket packet = new SagaPacket( (byte) DeviceEvent4Model.SoftKeysGenericEventFourWriteOneBuffer, sagaData );
					Send( packet );
					break;
				}
			}
		}

		public void BeginOpenParent()
		{
			BeginSendEvent( (int) EventNumbers.OpenParent );
		}

		public void BeginOpenSelected()
		{
			BeginSendEvent( (int) EventNumbers.OpenSelected );
		}

		public void BeginSelectPrevious()
		{
			BeginSendEvent( (int) EventNumbers.SelectPrevious );
		}

		public void BeginSelectNext()
		{
			BeginSendEvent( (int) EventNumbers.SelectNext );
		}

		public void BeginRedraw()
		{
			BeginSendEvent( (int) EventNumbers.Redraw );
		}

		public void BeginDisplayVolume()
		{
			BeginSendEvent( (int) EventNumbers.DisplayVolume );
		}

		public void BeginVolumeUp()
		{
			// Volume up and down send the same event and differ only in the argument byte, 0x01 or
			// 0xFF.
			BeginSendEvent( (int) EventNumbers.MediaLevelAdjust, (byte) 0x01 );
		}

		public void BeginVolumeDown()
		{
			BeginSendEvent( (int) EventNumbers.MediaLevelAdjust, (byte) 0xFF );
		}

		public void BeginPowerOff()
		{
			BeginSendEvent( (int) EventNumbers.EventNonReported, (byte) 0x01 );
		}

		public void BeginScrollNormal()
		{
			// Three zero bytes force the buffer packet form in BeginSendEvent(int, byte[]).
			BeginSendEvent( (int) EventNumbers.HideStatusBarScrollMsg, new byte[] { 0, 0, 0 } );
		}

		public void BeginLight( bool on )
		{
			// On sends 0xFF and off sends 0x00; the duration overload below is limited to 1 to
			// 254, so its bytes never collide with these two.
			BeginSendEvent( (int) EventNumbers.LightBackLight, on ? (byte) 0xFF : (byte) 0x00 );
		}

		public void BeginLight( int duration )
		{
			Assert.InRange( duration, "duration", 1, 254 );
			BeginSendEvent( (int) EventNumbers.LightBackLight, Convert.ToByte( duration ) );
		}

		public void BeginSwitchMode( Mode mode )
		{
			BeginSendEvent( (int) EventNumbers.MediaSetEnabled, Convert.ToByte( mode ) );
		}

		public void BeginOpenItem( int virtualAddress )
		{
			// Big-endian 24-bit address: 0x012345 becomes 01 23 45. Bits above 24 are dropped, and
			// the 3-byte array always takes the buffer packet path.
			byte[] virtualBaseAddress = new byte[3];
			virtualBaseAddress[0] = (byte) ( ( virtualAddress >> 16 ) & 0xFF );
			virtualBaseAddress[1] = (byte) ( ( virtualAddress >> 8 ) & 0xFF );
			virtualBaseAddress[2] = (byte) ( virtualAddress & 0xFF );

			BeginSendEvent( (int) EventNumbers.ChangeDirectory, virtualBaseAddress );
		}

		public void BeginScrollFast( int virtualAddress )
		{
			byte[] virtualBaseAddress = new byte[3];
			virtualBaseAddress[0] = (byte) ( ( virtualAddress >> 16 ) & 0xFF );
			virtualBaseAddress[1] = (byte) ( ( virtualAddress >> 8 ) & 0xFF );
			virtualBaseAddress[2] = (byte) ( virtualAddress & 0xFF );

			BeginSendEvent( (int) EventNumbers.ScrollFast, virtualBaseAddress );
		}

		public void BeginRaiseEventReceived( SagaPacket packet )
		{
			// Unlike DispatchSagaNotification, this uses the BeginRaiseEvent overload without
			// EventsQueue.
			this.BeginRaiseEvent( (int) BluetoothEvent.GenericEvent, this, new Atlanta.EventReceivedArgs( packet ) );
		}

		#endregion

		#region Internal Implementation

		internal void HandlePairedEvent( IBluetoothMaster master )
		{
			// A null master keeps the previously known master instead of clearing it.
			if ( master != null )
			{
				m_btMaster = master;
			}

			// Raises Paired through EventsQueue, but only if the state was not already paired.
			this.GotoPaired( true );
		}

		internal void HandleUnpairedEvent()
		{
			this.GotoUnpaired();
		}

		#endregion

		#region Private Implementation

		private void Init( IBluetoothMaster master, string friendlyName )
		{
			// Construction fails outright without a master, so a constructed instance starts with
			// m_btMaster set and m_paired at 1.
			if ( master == null )
			{
				throw new DeviceNotAvailableException( "Master not available" );
			}

			m_btMaster = master;

			UpdateFriendlyName( friendlyName );
			UpdateProductId( (int) VendorIds.Id.CalbeliaInc, (int) ProductIds.Id.Atlanta );

			GotoPaired( true );
		}

		private IBluetoothMaster GetMaster( Calbelia.Khal.Proxy.Device proxy )
		{
			Log.MethodEntryId( this );

			Calbelia.Khal.Proxy.Device parentProxy = proxy.Parent;
			IDeviceId id = KhalDeviceId.Create( parentProxy );
			// The as cast yields null when the parent is not registered as an IBluetoothMaster;
			// the constructor path then throws in Init.
			IBluetoothMaster master = Manager[id] as IBluetoothMaster;

			Log.MethodExitId( this, master );

			return master;
		}

		private void GotoPaired( bool queueEvent )
		{
			// Only the 0 to 1 transition continues, so concurrent or repeated calls raise Paired
			// once. queueEvent chooses between the EventsQueue overload and the overload without a
			// queue.
			if ( System.Threading.Interlocked.CompareExchange( ref m_paired, 1, 0 ) != 0 )
			{
				// Already in Paired mode...
				return;
			}

			if ( queueEvent )
			{
				this.RaiseEvent( this.EventsQueue, (int) BluetoothEvent.Paired, this );
			}
			else
			{
				this.RaiseEvent( (int) BluetoothEvent.Paired, this );
			}
		}

		private void GotoUnpaired()
		{
			// Mirror of GotoPaired: only the 1 to 0 transition raises Unpaired, and it always goes
			// through EventsQueue.
			if ( System.Threading.Interlocked.CompareExchange( ref m_paired, 0, 1 ) != 1 )
			{
				// Already in Unpaired mode...
				return;
			}

			this.RaiseEvent( this.EventsQueue, (int) BluetoothEvent.Unpaired, this );
		}

		private byte[] CreateSagaPayload( TextItem item )
		{
			byte[] data = CreateSagaPayloadBuffer( item );

			// Number of strings to print.
			data[0] = 0x01;

			CopyPartialSagaPayload( item, data, 1 );

			return data;
		}

		private byte[] CreateSagaPayload( TextItem[] items )
		{
			// Layout is a count byte, then per item Y, X, text byte count and text bytes. More
			// than 255 items makes Convert.ToByte throw.
			byte[] data = CreateSagaPayloadBuffer( items );

			// Number of strings to print.
			data[0] = Convert.ToByte( items.Length );

			int offset = 1;

			for ( int index = 0; index < items.Length; index++ )
			{
				offset = CopyPartialSagaPayload( items[index], data, offset );
			}

			return data;
		}

		private byte[] CreateSagaPayloadBuffer( TextItem item )
		{
			return new byte[1 + GetPartialSagaPayloadSize( item )];
		}

		private byte[] CreateSagaPayloadBuffer( TextItem[] items )
		{
			// Starts at 1 for the count byte; each item adds its 3-byte header plus its encoded
			// text length.
			int size = 1;

			for ( int index = 0; index < items.Length; index++ )
			{
				size += GetPartialSagaPayloadSize( items[index] );
			}

			return new byte[size];
		}

		private int CopyPartialSagaPayload( TextItem item, byte[] data, int offset )
		{
			Encoding encoding = Encoding.Default;
			// Measured in bytes of Encoding.Default, not characters, so the length byte matches
			// what GetBytes writes. A text over 255 bytes throws in Convert.ToByte.
			int charCount = encoding.GetByteCount( item.Text );

			// Y is written before X. For "Hi" at X 5, Y 2, the item bytes are 02 05 02 followed by
			// the two text bytes.
			data[offset++] = Convert.ToByte( item.Location.Y );
			data[offset++] = Convert.ToByte( item.Location.X );
			data[offset++] = Convert.ToByte( charCount );

			encoding.GetBytes( item.Text, 0, item.Text.Length, data, offset );
			// Returns the offset just past this item, so the caller can chain items into one
			// buffer.
			return offset + charCount;
		}

		private int GetPartialSagaPayloadSize( TextItem item )
		{
			return 3 + Encoding.Default.GetByteCount( item.Text );
		}

		#endregion
	}
}
