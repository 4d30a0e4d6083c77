using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ESRI.SensorModel.CSM.Model
{
	/// <summary>
	/// The Common Sensor Model Support Data Model for NITF.
	/// </summary>
	/// 
	[CLSCompliant(false)]	
	public abstract partial class ISDModelNITF : ImageSupportDataModel
	{
		#region unsafe operations - needed for implementing structure pointers

		/// <summary>
		/// Gets the security classification for the NITF file.
		/// </summary>
		/// <returns> security classification of the NITF file.</returns>
		//
		public unsafe String GetFileSecurityClassification()
		{
			ImageSupportDataNITF	* pNative;
			SByte					* pNITFFieldFSCLAS;

			// After Cleanup or without a native object, and also when the native field is null or
			// an empty string, the unknown-field string is returned.
			if ( !m_ISDModelNITFCleaned )
			{
				pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
				if ( pNative != null )
				{
					pNITFFieldFSCLAS = pNative->GetNITFFileSecurityClassification();
					if ( pNITFFieldFSCLAS != null )
					{
						if ( *pNITFFieldFSCLAS != 0 )
						{
							// The native field is read as a zero-terminated 8-bit string.
							return new String( pNITFFieldFSCLAS );
						} // End of if ( *pNITFFieldFSCLAS != 0 )
					} // End of if ( pNITFFieldFSCLAS != null )
				} // End of if ( pNative != null )
			} // End of if ( !m_ISDModelNITFCleaned )
			return ISDModelCnst.StrNITFFieldTypeUnknown();
		} // End of GetFileSecurityClassification()

		/// <summary>
		/// Gets the file size.
		/// </summary>
		/// <returns> file size.</returns>
		//
		public unsafe UInt64 GetFileSize()
		{
			ImageSupportDataNITF * pNative;

			if (!m_ISDModelNITFCleaned)
			{
				pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
				if ( pNative != null ) return pNative->GetNITFFileSize();
			}
			// Zero is returned both after Cleanup and when no native object is set, so it cannot
			// be told apart from an empty file.
			return 0;

		} // End of GetFileSize()

		/// <summary>
		/// Gets the NITF file title.
		/// </summary>
		/// <returns> NITF file title.</returns>
		//
		public unsafe String GetNITFFileTitle()
		{
			ImageSupportDataNITF	* pNative;
			SByte					* pNITFFileTitle;

			if ( !m_ISDModelNITFCleaned )
			{
				pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
				if ( pNative != null )
				{
					pNITFFileTitle = pNative->GetNITFFileTitle();
					if ( pNITFFileTitle != null )
					{
						if ( *pNITFFileTitle != 0 )
						{
							return new String( pNITFFileTitle );
						} // End of if ( *pNITFFileTitle != 0 )
					} // End of if ( pNITFFileTitle != null )
				} // End of if ( pNative != null )
			} // End of if ( !m_ISDModelNITFCleaned )
			// Null, not an empty string, is returned when there is no title or the object was
			// cleaned.
			return null;

		} // End of GetNITFFileTitle()

		/// <summary>
		/// Checks if the specified image segment is a cloud cover image.
		/// </summary>
		/// <returns><c>true</c> if the specified image segment
		/// is a cloud cover image, <c>false</c> otherwise.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		public override unsafe bool IsCloudCoverImageSegment( int aImgSegment ) 
		{
			ImageSupportDataNITF	* pNative;

			pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
			// A negative segment index returns false before the cast to UInt32, which would
			// otherwise wrap it to a large index.
			if ( aImgSegment >= 0 && ( pNative != null ) )
			{
				return pNative->IsNITFCloudCoverImageSegment( (UInt32) aImgSegment );
			} // End of if ( aImgSegment >= 0 && ( pNative != null ) )
			return false;

		} // End of IsCloudCoverImageSegment( aImgSegment )

		#endregion

		#region safe operations

		/// <summary>
		/// Cleans up the object.
		/// </summary>
		//
		public override void Cleanup()
		{
			// The base cleanup runs first and the cleaned flag is set last, so repeated calls do
			// nothing and the getters in this class fall back to their defaults afterwards.
			if ( !m_ISDModelNITFCleaned )
			{
				base.Cleanup();

				m_initialized = false;
				// The version number goes back to the uninitialized value, so GetNITFVersionNumber
				// no longer reports the old file's version.
				m_NITFVersionNumber = ISDModelCnst.IntNITFVersionNumberUninitialized();

				CleanDESMetadataModels();
				CleanImageSegmentMetadataModels();
				CleanNITFFileHeaderMetadataModel();
				CleanReservedSegmentMetadataModels();
				CleanRESMetadataModels();
				CleanTextSegmentMetadataModels();

				m_ISDModelNITFCleaned = true;
			} // End of if ( !m_ISDModelNITFCleaned )

		} // End of Cleanup()

		/// <summary>
		/// Returns a specific List of Metadata Models for this instance of ISDModelNITF
		/// </summary>
		/// <param name="aMetadataType">the type of Metadata Models contained in the List that is returned.</param>
		/// <returns>a specific List of Metadata Models for this instance of ISDModelNITF.</returns>
		//
		[CLSCompliant(false)]
		public override List<ISDMetadataModel> GetMetadataModels( String aMetadataType )
		{
			List<ISDMetadataModel>	tMetadataModels = null;
			String					strMetadataType;

			// Trim the argument aMetadataType and pass it to strMetadataType.
			if ( aMetadataType != null ) strMetadataType = aMetadataType.Trim(); else strMetadataType = null;

			// Check if the trimmed argument strMetadataType has non-zero length.
			// This tests strMetadataType to make sure it has an actual value.
			if ( !m_ISDModelNITFCleaned && ( strMetadataType != null ) && ( strMetadataType.Length > 0 ) )
			{
				int					i = 0;

				if ( strMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataDataExtensionSegment()) == 0 )
				{
					// Each model list is built lazily on first request; the Initialized flag keeps
					// a creation that produced no list from being retried on every call.
					if ( ( m_desMetadataModels == null ) && !m_DESMetadataModelsInitialized ) CreateDESMetadataModels();
					// A new list is returned each time so callers cannot add to or remove from the
					// cached list; a segment type with no models gives an empty list, not null.
					tMetadataModels = new List<ISDMetadataModel>();
					if ( tMetadataModels != null )
					{
						if ( m_desMetadataModels != null )
						{
							for ( i=0; i<m_desMetadataModels.Count; i++ )
							{
								tMetadataModels.Add( m_desMetadataModels[i] );
							} // End of for ( i=0; i<m_desMetadataModels.Count; i++ )
						} // End of if ( m_desMetadataModels != null )
					} // End of if ( tMetadataModels != null )
				} // End of if ( strMetadataType... )
				else if ( strMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataImageSegment()) == 0 )
				{
					if ( ( m_imageSegmentMetadataModels == null ) && !m_ISMetadataModelsInitialized ) CreateImageSegmentMetadataModels();
					tMetadataModels = new List<ISDMetadataModel>();
					if ( tMetadataModels != null )
					{
						if ( m_imageSegmentMetadataModels != null )
						{
							for ( i=0; i<m_imageSegmentMetadataModels.Count; i++ )
							{
								tMetadataModels.Add( m_imageSegmentMetadataModels[i] );
							} // End of for ( i=0; i<m_imageSegmentMetadataModels.Count; i++ )
						} // End of if ( m_imageSegmentMetadataModels != null )
					} // End of if ( tMetadataModels != null )
				} // End of else if ( strMetadataType... )
				else if ( strMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataNITFFileHeader()) == 0 )
				{
					// Unlike the segment types, the file header type returns null rather than an
					// empty list when no header model exists.
					if ( ( m_nitfFileHeaderMetadataModel == null ) && !m_fileHeaderMetadataModelsInitialized ) CreateNITFFileHeaderMetadataModel();
					if ( m_nitfFileHeaderMetadataModel != null )
					{
						tMetadataModels = new List<ISDMetadataModel>();
						if ( tMetadataModels != null )
						{
							tMetadataModels.Add( m_nitfFileHeaderMetadataModel );
						} // End of if ( tMetadataModels != null )
					} // End of if ( m_nitfFileHeaderMetadataModel != null )
				} // End of else if ( strMetadataType... )
				else if ( strMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataReservedExtensionSegment()) == 0 )
				{
					if ( ( m_resMetadataModels == null ) && !m_RESMetadataModelsInitialized ) CreateRESMetadataModels();
					tMetadataModels = new List<ISDMetadataModel>();
					if ( tMetadataModels != null )
					{
						if ( m_resMetadataModels != null )
						{
							for ( i=0; i<m_resMetadataModels.Count; i++ )
							{
								tMetadataModels.Add( m_resMetadataModels[i] );
							} // End of for ( i=0; i<m_resMetadataModels.Count; i++ )
						} // End of if ( m_resMetadataModels != null )
					} // End of if ( tMetadataModels != null )
				} // End of else if ( strMetadataType... )
				else if ( strMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataReservedSegment()) == 0 )
				{
					if ( ( m_reservedSegmentMetadataModels == null ) && !m_RSMetadataModelsInitialized ) CreateReservedSegmentMetadataModels();
					tMetadataModels = new List<ISDMetadataModel>();
					if ( tMetadataModels != null )
					{
						if ( m_reservedSegmentMetadataModels != null )
						{
							for ( i=0; i<m_reservedSegmentMetadataModels.Count; i++ )
							{
								tMetadataModels.Add( m_reservedSegmentMetadataModels[i] );
							} // End of for ( i=0; i<m_reservedSegmentMetadataModels.Count; i++ )
						} // End of if ( m_reservedSegmentMetadataModels != null )
					} // End of if ( tMetadataModels != null )
				} // End of else if ( strMetadataType... )
				else if ( strMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataTextSegment()) == 0 )
				{
					if ( ( m_textSegmentMetadataModels == null ) && !m_TSMetadataModelsInitialized ) CreateTextSegmentMetadataModels();
					tMetadataModels = new List<ISDMetadataModel>();
					if ( tMetadataModels != null )
					{
						if ( m_textSegmentMetadataModels != null )
						{
							for ( i=0; i<m_textSegmentMetadataModels.Count; i++ )
							{
								tMetadataModels.Add( m_textSegmentMetadataModels[i] );
							} // End of for ( i=0; i<m_textSegmentMetadataModels.Count; i++ )
						} // End of if ( m_textSegmentMetadataModels != null )
					} // End of if ( tMetadataModels != null )
				} // End of else if ( strMetadataType... )
				else
				{ // Metadata types specific to the NITF version.
					// Any type not matched above goes to the version-specific subclass, which
					// decides the result for unknown keys.
					return GetVersionSpecificMetadataModels( strMetadataType );
				} // End of else

			} // End of if ( !m_ISDModelNITFCleaned && ( strMetadataType != null ) && ( strMetadataType.Length > 0 ) )

			return tMetadataModels;

		} // End of GetMetadataModels( aMetadataType )

		/// <summary>
		/// Returns the List of Metadata Models for a metadata type specific to the NITF version.
		/// </summary>
		/// <param name="aMetadataType">the type of Metadata Models contained in the List that is returned.</param>
		/// <returns>the List of Metadata Models for the version specific metadata type.</returns>
		//
		protected abstract List<ISDMetadataModel> GetVersionSpecificMetadataModels( String aMetadataType );

		/// <summary>
		/// Gets the CLEVEL value for the NITF file header.
		/// </summary>
		/// <returns> CLEVEL for the NITF File Header.</returns>
		//
		public unsafe int GetNITFFileHeaderFieldCLEVEL()
		{
			ImageSupportDataNITF * pNative;

			if (!m_ISDModelNITFCleaned)
			{
				pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
				if ( pNative != null ) return pNative->GetNITFFileHeaderFieldCLEVEL();
			}
			// -1 marks that no CLEVEL could be read, after Cleanup or without a native object.
			return -1;

		} // End of GetNITFFileHeaderFieldCLEVEL()

		/// <summary>
		/// Gets the NITF version number, an integer code for the NITF version.
		/// </summary>
		/// <returns> NITF Version Number.</returns>
		//
		public int GetNITFVersionNumber()
		{
			return m_NITFVersionNumber;
		} // End of GetNITFVersionNumber()

		/// <summary>
		/// Checks if this instance is initialized.
		/// </summary>
		/// <returns><c>true</c> if properly initialized, <c>false</c> otherwise.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		public bool IsInitialized()
		{
			return m_initialized;

		} // End of IsInitialized()

		#endregion

		#region state variables

		/// <summary>
		/// Specifies whether the DESMetadataModels were already initialized.
		/// </summary>
		protected bool					m_DESMetadataModelsInitialized = false;

		/// <summary>
		/// Specifies whether the NITFFileHeaderMetadataModel was already initialized.
		/// </summary>
		protected bool					m_fileHeaderMetadataModelsInitialized = false;

		/// <summary>
		/// Specifies whether this instance was properly initialized.
		/// </summary>
		protected bool					m_initialized = false;

		/// <summary>
		/// Specifies whether the ImageSegmentMetadataModels were already initialized.
		/// </summary>
		protected bool					m_ISMetadataModelsInitialized = false;
		
		/// <summary>
		/// Specifies whether the RESMetadataModels were already initialized.
		/// </summary>
		protected bool					m_RESMetadataModelsInitialized = false;

		/// <summary>
		/// Specifies whether the ReservedSegmentMetadataModels were already initialized.
		/// </summary>
		protected bool					m_RSMetadataModelsInitialized = false;

		/// <summary>
		/// Specifies whether the TextSegmentMetadataModels were already initialized.
		/// </summary>
		protected bool					m_TSMetadataModelsInitialized = false;

		/// <summary>
		/// A NITFMetadataModel for the NITFFileHeader Tagged File Format Group.  This
		/// has the same meaning as the NITFFileHeader group in the API documentation.
		/// </summary>
		protected NITFMetadataModel		m_nitfFileHeaderMetadataModel = null;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the DESMetadata.
		/// </summary>
		protected List<ISDMetadataModel>	m_desMetadataModels = null;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the ImageSegment.
		/// </summary>
		protected List<ISDMetadataModel>	m_imageSegmentMetadataModels = null;
		
		/// <summary>
		/// An ordered list of available NITFMetadataModels for the ReservedSegment.
		/// </summary>
		protected List<ISDMetadataModel>	m_reservedSegmentMetadataModels = null;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the RESMetadata.
		/// </summary>
		protected List<ISDMetadataModel>	m_resMetadataModels = null;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the TextSegment.
		/// </summary>
		protected List<ISDMetadataModel>	m_textSegmentMetadataModels = null;

		/// <summary>
		/// Specifies the NITF version number.
		/// </summary>
		protected int					m_NITFVersionNumber = ISDModelCnst.IntNITFVersionNumberUninitialized();

		/// <summary>
		/// Specifies whether this C# wrapper object is already cleaned.
		/// </summary>
		private bool					m_ISDModelNITFCleaned = false;

		/// <summary>
		/// Constructs a new ISDModelNITF object.
		/// </summary>
		//
		public ISDModelNITF() : base()
		{
		} // End of ISDModelNITF()

		#endregion

		#region cleaning functions

		/// <summary>
		/// Cleans up the DESMetadataModels.
		/// </summary>
		//
		protected virtual void CleanDESMetadataModels()
		{
			int i;

			// Each model is cleaned and its slot nulled before the list is dropped, and the
			// Initialized flag is reset so a later request can create the list again.
			if ( m_desMetadataModels != null )
			{
				for ( i=0; i<m_desMetadataModels.Count; i++ )
				{
					if ( m_desMetadataModels[i] != null )
					{
						m_desMetadataModels[i].Cleanup();
						m_desMetadataModels[i] = null;
					} // End of if ( m_desMetadataModels[i] != null )
				} // End of for ( i=0; i<m_desMetadataModels.Count; i++ )
				m_desMetadataModels.Clear();
				m_desMetadataModels = null;
				m_DESMetadataModelsInitialized = false;
			} // End of if ( m_desMetadataModels != null )

		} // End of CleanDESMetadataModels()

		/// <summary>
		/// Cleans up the ImageSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CleanImageSegmentMetadataModels()
		{
			int i;

			if ( m_imageSegmentMetadataModels != null )
			{
				for ( i=0; i<m_imageSegmentMetadataModels.Count; i++ )
				{
					if ( m_imageSegmentMetadataModels[i] != null )
					{
						m_imageSegmentMetadataModels[i].Cleanup();
						m_imageSegmentMetadataModels[i] = null;
					} // End of if ( m_imageSegmentMetadataModels[i] != null )
				} // End of for ( i=0; i<m_imageSegmentMetadataModels.Count; i++ )
				m_imageSegmentMetadataModels.Clear();
				m_imageSegmentMetadataModels = null;
				m_ISMetadataModelsInitialized = false;
			} // End of if ( m_imageSegmentMetadataModels != null )

		} // End of CleanImageSegmentMetadataModels()

		/// <summary>
		/// Cleans up the NITFFileHeaderMetadataModel.
		/// </summary>
		//
		protected virtual void CleanNITFFileHeaderMetadataModel()
		{
			// The flag is reset even when no header model exists, so a later request may try
			// creation again.
			m_fileHeaderMetadataModelsInitialized = false;
			if ( m_nitfFileHeaderMetadataModel != null )
			{
				m_nitfFileHeaderMetadataModel.Cleanup();
				m_nitfFileHeaderMetadataModel = null;
			} // End of if ( m_nitfFileHeaderMetadataModel != null )

		} // End of CleanNITFFileHeaderMetadataModel()

		/// <summary>
		/// Cleans up the ReservedSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CleanReservedSegmentMetadataModels()
		{
			int i;

			if ( m_reservedSegmentMetadataModels != null )
			{
				for ( i=0; i<m_reservedSegmentMetadataModels.Count; i++ )
				{
					if ( m_reservedSegmentMetadataModels[i] != null )
					{
						m_reservedSegmentMetadataModels[i].Cleanup();
						m_reservedSegmentMetadataModels[i] = null;
					} // End of if ( m_reservedSegmentMetadataModels[i] != null )
				} // End of for ( i=0; i<m_reservedSegmentMetadataModels.Count; i++ )
				m_reservedSegmentMetadataModels.Clear();
				m_reservedSegmentMetadataModels = null;
				m_RSMetadataModelsInitialized = false;
			} // End of if ( m_reservedSegmentMetadataModels != null )

		} // End of CleanReservedSegmentMetadataModels()

		/// <summary>
		/// Cleans up the RESMetadataModels.
		/// </summary>
		//
		protected virtual void CleanRESMetadataModels()
		{
			int i;

			if ( m_resMetadataModels != null )
			{
				for ( i=0; i<m_resMetadataModels.Count; i++ )
				{
					if ( m_resMetadataModels[i] != null )
					{
						m_resMetadataModels[i].Cleanup();
						m_resMetadataModels[i] = null;
					} // End of if ( m_resMetadataModels[i] != null )
				} // End of for ( i=0; i<m_resMetadataModels.Count; i++ )
				m_resMetadataModels.Clear();
				m_resMetadataModels = null;
				m_RESMetadataModelsInitialized = false;
			} // End of if ( m_resMetadataModels != null )

		} // End of CleanRESMetadataModels()

		/// <summary>
		/// Cleans up the TextSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CleanTextSegmentMetadataModels()
		{
			int i;

			if ( m_textSegmentMetadataModels != null )
			{
				for ( i=0; i<m_textSegmentMetadataModels.Count; i++ )
				{
					if ( m_textSegmentMetadataModels[i] != null )
					{
						m_textSegmentMetadataModels[i].Cleanup();
						m_textSegmentMetadataModels[i] = null;
					} // End of if ( m_textSegmentMetadataModels[i] != null )
				} // End of for ( i=0; i<m_textSegmentMetadataModels.Count; i++ )
				m_textSegmentMetadataModels.Clear();
				m_textSegmentMetadataModels = null;
				m_TSMetadataModelsInitialized = false;
			} // End of if ( m_textSegmentMetadataModels != null )

		} // End of CleanTextSegmentMetadataModels()

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Cleans up the unmanaged resources for this object.
		/// </summary>
		//
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		override protected void Dispose([MarshalAsAttribute(UnmanagedType.U1)] Boolean disposing)
		{
			if ( disposing )
			{
				try
				{
					// Cleanup runs inside try so the base Dispose in finally still frees native
					// resources if cleanup throws.
					if ( !m_ISDModelNITFCleaned ) Cleanup();
				}
				finally
				{
					// free unmanaged resources

					base.Dispose( true );
				} // End of finally
			} // End of if ( disposing )
			else
			{
				try
				{
					// The same cleanup also runs on the finalizer path, where disposing is false.
					if ( !m_ISDModelNITFCleaned ) Cleanup();
				}
				finally
				{

					base.Dispose( false );
				} // End of finally
			} // End of else
		} // End of Dispose( disposing )

		#endregion

	} // End of class ISDModelNITF

	/// <summary>
	/// The Common Sensor Model Support Data Model for NITF 2.0.
	/// </summary>
	/// 
	public class ISDModelNITF20 : ISDModelNITF
	{
		#region safe operations

		/// <summary>
		/// Cleans up the object.
		/// </summary>
		//
		public override void Cleanup()
		{
			// The shared base cleanup runs before the label and symbol segment lists are cleaned;
			// the flag set last makes repeated calls do nothing.
			if ( !m_ISDModelNITF20Cleaned )
			{
				base.Cleanup();

				CleanLabelSegmentMetadataModels();
				CleanSymbolSegmentMetadataModels();

				m_ISDModelNITF20Cleaned = true;
			} // End of if ( !m_ISDModelNITF20Cleaned )

		} // End of Cleanup()

		/// <summary>
		/// Cleans up the unmanaged resources for this object.
		/// </summary>
		//
		protected override void CleanupUnmanagedResources()
		{
			base.CleanupUnmanagedResources();

		} // End of CleanupUnmanagedResources()

		/// <summary>
		/// Returns the List of Metadata Models for a metadata type specific to NITF 2.0: the label and symbol segments.
		/// </summary>
		/// <param name="aMetadataType">the type of Metadata Models contained in the List that is returned.</param>
		/// <returns>a copy of the List of Metadata Models, or null for any other metadata type.</returns>
		//
		protected override List<ISDMetadataModel> GetVersionSpecificMetadataModels( String aMetadataType )
		{
			if ( aMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataLabelSegment() ) == 0 )
			{
				if ( ( m_labelSegmentMetadataModels == null ) && !m_LSMetadataModelsInitialized ) CreateLabelSegmentMetadataModels();
				return CopyMetadataModels( m_labelSegmentMetadataModels );
			} // End of if ( aMetadataType... )
			else if ( aMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataSymbolSegment() ) == 0 )
			{
				if ( ( m_symbolSegmentMetadataModels == null ) && !m_SSMetadataModelsInitialized ) CreateSymbolSegmentMetadataModels();
				return CopyMetadataModels( m_symbolSegmentMetadataModels );
			} // End of else if ( aMetadataType... )
			return null;

		} // End of GetVersionSpecificMetadataModels( aMetadataType )

		/// <summary>
		/// Sets the native Metadata pointer.
		/// </summary>
		/// <param name="aNativeISD">input pointer to native metadata.</param>
		/// <returns><c>true</c> if the Metadata pointer was set, <c>false</c> otherwise.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		unsafe public bool SetNativeImageSupportData(ImageSupportDataNITF20 **aNativeISD)
		{
			// Accepted only once per instance and never after Cleanup; a null double pointer
			// returns false without touching any state.
			if ( !m_initialized && !m_ISDModelNITF20Cleaned && ( aNativeISD != null ) )
			{
				ImageSupportData	* pNativeISD;

				pNativeISD = (ImageSupportData *) ( *aNativeISD );
				if ( pNativeISD != null )
				{
					if ( InitNativeImageSupportData( pNativeISD ) )
					{
						// m_isValid is first set from whether InitNativeImageSupportData left a
						// native pointer, then overwritten by the version check, so a true result
						// needs both.
						m_isValid = ( m_pNativeImageSupportData != null );
						if ( m_isValid )
						{
							m_initialized = true;
							// The version must be read through the native pointer before the next
							// statement nulls the caller's copy of it; reversing the two would
							// dereference null.
							m_NITFVersionNumber = ( *aNativeISD )->GetNITFNativeVersionNumber();
							*aNativeISD = null;
							// The instance stays initialized even when the version does not match,
							// so a second call is refused by the m_initialized test and cannot
							// retry with other data.
							m_isValid = ( m_NITFVersionNumber == ISDModelCnst.IntNITFVersionNumber20() );
							return m_isValid;
						} // End of if ( m_isValid )
					} // End of if ( InitNativeImageSupportData( ... ) )
				} // End of if ( pNativeISD != null )
			} // End of if ( !m_initialized && ... )
			return false;
		} // End of SetNativeImageSupportData( aNativeISD )

		#endregion

		#region state variables

		/// <summary>
		/// Specifies whether the LabelSegmentMetadataModels were already initialized.
		/// </summary>
		protected bool				m_LSMetadataModelsInitialized = false;

		/// <summary>
		/// Specifies whether the SymbolSegmentMetadataModels were already initialized.
		/// </summary>
		protected bool				m_SSMetadataModelsInitialized = false;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the LabelSegment.
		/// </summary>
		protected List<ISDMetadataModel>	m_labelSegmentMetadataModels = null;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the SymbolSegment.
		/// </summary>
		protected List<ISDMetadataModel>	m_symbolSegmentMetadataModels = null;
	
		/// <summary>
		/// Specifies whether this C# wrapper object is already cleaned.
		/// </summary>
		private bool				m_ISDModelNITF20Cleaned = false;

		/// <summary>
		/// Constructs a new ISDModelNITF20 object.
		/// </summary>
		//
		public ISDModelNITF20() : base()
		{

		} // End of ISDModelNITF20()

		#endregion

		#region cleaning functions

		/// <summary>
		/// Cleans up the LabelSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CleanLabelSegmentMetadataModels()
		{
			int i;

			if ( m_labelSegmentMetadataModels != null )
			{
				for ( i=0; i<m_labelSegmentMetadataModels.Count; i++ )
				{
					if ( m_labelSegmentMetadataModels[i] != null )
					{
						m_labelSegmentMetadataModels[i].Cleanup();
						m_labelSegmentMetadataModels[i] = null;
					} // End of if ( m_labelSegmentMetadataModels[i] != null )
				} // End of for ( i=0; i<m_labelSegmentMetadataModels.Count; i++ )
				m_labelSegmentMetadataModels.Clear();
				m_labelSegmentMetadataModels = null;
				m_LSMetadataModelsInitialized = false;
			} // End of if ( m_labelSegmentMetadataModels != null )

		} // End of CleanLabelSegmentMetadataModels()

		/// <summary>
		/// Creates the LabelSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CreateLabelSegmentMetadataModels()
		{
			m_LSMetadataModelsInitialized = true;
			m_labelSegmentMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.LabelSegment );

		} // End of CreateLabelSegmentMetadataModels()

		/// <summary>
		/// Cleans up the SymbolSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CleanSymbolSegmentMetadataModels()
		{
			int i;

			if ( m_symbolSegmentMetadataModels != null )
			{
				for ( i=0; i<m_symbolSegmentMetadataModels.Count; i++ )
				{
					if ( m_symbolSegmentMetadataModels[i] != null )
					{
						m_symbolSegmentMetadataModels[i].Cleanup();
						m_symbolSegmentMetadataModels[i] = null;
					} // End of if ( m_symbolSegmentMetadataModels[i] != null )
				} // End of for ( i=0; i<m_symbolSegmentMetadataModels.Count; i++ )
				m_symbolSegmentMetadataModels.Clear();
				m_symbolSegmentMetadataModels = null;
				m_SSMetadataModelsInitialized = false;
			} // End of if ( m_symbolSegmentMetadataModels != null )

		} // End of CleanSymbolSegmentMetadataModels()

		/// <summary>
		/// Creates the SymbolSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CreateSymbolSegmentMetadataModels()
		{
			m_SSMetadataModelsInitialized = true;
			m_symbolSegmentMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.SymbolSegment );

		} // End of CreateSymbolSegmentMetadataModels()

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Cleans up the unmanaged resources for this object.
		/// </summary>
		//
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		override protected void Dispose([MarshalAsAttribute(UnmanagedType.U1)] Boolean disposing)
		{
			if ( disposing )
			{
				try
				{
					// Cleanup runs inside try so the base Dispose in finally still runs if cleanup
					// throws.
					if ( !m_ISDModelNITF20Cleaned ) Cleanup();
				}
				finally
				{
					// free unmanaged resources

					base.Dispose( true );
				} // End of finally
			} // End of if ( disposing )
			else
			{
				try
				{
					if ( !m_ISDModelNITF20Cleaned ) Cleanup();
				}
				finally
				{

					base.Dispose( false );
				} // End of finally
			} // End of else
		} // End of Dispose( disposing )

		#endregion

	} // End of class ISDModelNITF20

	/// <summary>
	/// The Common Sensor Model Support Data Model for NITF 2.1.
	/// </summary>
	/// 
	public class ISDModelNITF21 : ISDModelNITF
	{
		#region safe operations

		/// <summary>
		/// Cleans up the object.
		/// </summary>
		//
		public override void Cleanup()
		{
			// The shared base cleanup runs before the graphic segment list is cleaned; the flag
			// set last makes repeated calls do nothing.
			if ( !m_ISDModelNITF21Cleaned )
			{
				base.Cleanup();

				CleanGraphicSegmentMetadataModels();

				m_ISDModelNITF21Cleaned = true;
			} // End of if ( !m_ISDModelNITF21Cleaned )

		} // End of Cleanup()

		/// <summary>
		/// Cleans up the unmanaged resources for this object.
		/// </summary>
		//
		protected override void CleanupUnmanagedResources()
		{
			base.CleanupUnmanagedResources();

		} // End of CleanupUnmanagedResources()

		/// <summary>
		/// Returns the List of Metadata Models for a metadata type specific to NITF 2.1: the graphic segments.
		/// </summary>
		/// <param name="aMetadataType">the type of Metadata Models contained in the List that is returned.</param>
		/// <returns>a copy of the List of Metadata Models, or null for any other metadata type.</returns>
		//
		protected override List<ISDMetadataModel> GetVersionSpecificMetadataModels( String aMetadataType )
		{
			if ( aMetadataType.CompareTo( ISDModelCnst.StrKeyCSMNITFMetadataGraphicSegment() ) == 0 )
			{
				if ( ( m_graphicSegmentMetadataModels == null ) && !m_GSMetadataModelsInitialized ) CreateGraphicSegmentMetadataModels();
				return CopyMetadataModels( m_graphicSegmentMetadataModels );
			} // End of if ( aMetadataType... )
			return null;

		} // End of GetVersionSpecificMetadataModels( aMetadataType )

		/// <summary>
		/// Sets the native Metadata pointer.
		/// </summary>
		/// <param name="aNativeISD">input pointer to native metadata.</param>
		/// <returns><c>true</c> if the Metadata pointer was set, <c>false</c> otherwise.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		unsafe public bool SetNativeImageSupportData(ImageSupportDataNITF21 **aNativeISD)
		{
			// Accepted only once per instance and never after Cleanup; a null double pointer
			// returns false without touching any state.
			if ( !m_initialized && !m_ISDModelNITF21Cleaned && ( aNativeISD != null ) )
			{
				ImageSupportData	* pNativeISD;

				pNativeISD = (ImageSupportData *) ( *aNativeISD );
				if ( pNativeISD != null )
				{
					if ( InitNativeImageSupportData( pNativeISD ) )
					{
						// m_isValid is first set from whether InitNativeImageSupportData left a
						// native pointer, then overwritten by the version check, so a true result
						// needs both.
						m_isValid = ( m_pNativeImageSupportData != null );
						if ( m_isValid )
						{
							m_initialized = true;
							// The version must be read through the native pointer before the next
							// statement nulls the caller's copy of it; reversing the two would
							// dereference null.
							m_NITFVersionNumber = ( *aNativeISD )->GetNITFNativeVersionNumber();
							*aNativeISD = null;
							// The instance stays initialized even when the version does not match,
							// so a second call is refused by the m_initialized test and cannot
							// retry with other data.
							m_isValid = ( m_NITFVersionNumber == ISDModelCnst.IntNITFVersionNumber21() );
							return m_isValid;
						} // End of if ( m_isValid )
					} // End of if ( InitNativeImageSupportData( ... ) )
				} // End of if ( pNativeISD != null )
			} // End of if ( !m_initialized && ... )
			return false;
		} // End of SetNativeImageSupportData( aNativeISD )

		#endregion

		#region state variables

		/// <summary>
		/// Specifies whether the GraphicSegmentMetadataModels were already initialized.
		/// </summary>
		protected bool				m_GSMetadataModelsInitialized = false;

		/// <summary>
		/// An ordered list of available NITFMetadataModels for the GraphicSegment.
		/// </summary>
		protected List<ISDMetadataModel>	m_graphicSegmentMetadataModels = null;
	
		/// <summary>
		/// Specifies whether this C# wrapper object is already cleaned.
		/// </summary>
		private bool				m_ISDModelNITF21Cleaned = false;

		/// <summary>
		/// Constructs a new ISDModelNITF21 object.
		/// </summary>
		//
		public ISDModelNITF21() : base()
		{

		} // End of ISDModelNITF21()

		#endregion

		#region cleaning functions

		/// <summary>
		/// Cleans up the GraphicSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CleanGraphicSegmentMetadataModels()
		{
			int i;

			if ( m_graphicSegmentMetadataModels != null )
			{
				for ( i=0; i<m_graphicSegmentMetadataModels.Count; i++ )
				{
					if ( m_graphicSegmentMetadataModels[i] != null )
					{
						m_graphicSegmentMetadataModels[i].Cleanup();
						m_graphicSegmentMetadataModels[i] = null;
					} // End of if ( m_graphicSegmentMetadataModels[i] != null )
				} // End of for ( i=0; i<m_graphicSegmentMetadataModels.Count; i++ )
				m_graphicSegmentMetadataModels.Clear();
				m_graphicSegmentMetadataModels = null;
				m_GSMetadataModelsInitialized = false;
			} // End of if ( m_graphicSegmentMetadataModels != null )

		} // End of CleanGraphicSegmentMetadataModels()

		/// <summary>
		/// Creates the GraphicSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CreateGraphicSegmentMetadataModels()
		{
			m_GSMetadataModelsInitialized = true;
			m_graphicSegmentMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.GraphicSegment );

		} // End of CreateGraphicSegmentMetadataModels()

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Cleans up the unmanaged resources for this object.
		/// </summary>
		//
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		override protected void Dispose([MarshalAsAttribute(UnmanagedType.U1)] Boolean disposing)
		{
			if ( disposing )
			{
				try
				{
					// Cleanup runs inside try so the base Dispose in finally still runs if cleanup
					// throws.
					if ( !m_ISDModelNITF21Cleaned ) Cleanup();
				}
				finally
				{
					// free unmanaged resources

					base.Dispose( true );
				} // End of finally
			} // End of if ( disposing )
			else
			{
				try
				{
					if ( !m_ISDModelNITF21Cleaned ) Cleanup();
				}
				finally
				{

					base.Dispose( false );
				} // End of finally
			} // End of else
		} // End of Dispose( disposing )

		#endregion

	} // End of class ISDModelNITF21

	/// <summary>
	/// The NITF/NSIF Metadata Model.
	/// </summary>
	/// 
	[CLSCompliant(false)]	
	public abstract class NITFMetadataModel : ISDMetadataModel
	{
		#region safe operations

		/// <summary>
		/// Cleans up the object.
		/// </summary>
		//
		public override void Cleanup()
		{
			// The base cleanup runs first, then all collections are cleared and dropped; the cleaned
			// flag is set last, so repeated calls do nothing and GetMatadata then returns false with
			// null outputs.
			if ( !m_NITFMetadataModelCleaned )
			{
				base.Cleanup();

				m_dataType = null;
				m_dataTypeKey = null;
				m_isTRE = false;
				m_NITFFileVersion = null;
				m_NITFVersionNumber = ISDModelCnst.IntNITFVersionNumberUninitialized();

				if ( m_binaryFields != null )
				{
					m_binaryFields.Clear();
					m_binaryFields = null;
				} // End of if ( m_binaryFields != null )

				if ( m_metadataActualFieldSizes != null )
				{
					m_metadataActualFieldSizes.Clear();
					m_metadataActualFieldSizes = null;
				} // End of if ( m_metadataActualFieldSizes != null )

				if ( m_metadataEditabilityMap != null )
				{
					m_metadataEditabilityMap.Clear();
					m_metadataEditabilityMap = null;
				} // End of if ( m_metadataEditabilityMap != null )

				if ( m_metadataFieldDescriptions != null )
				{
					m_metadataFieldDescriptions.Clear();
					m_metadataFieldDescriptions = null;
				} // End of if ( m_metadataFieldDescriptions != null )

				if ( m_metadataFieldNames != null )
				{
					m_metadataFieldNames.Clear();
					m_metadataFieldNames = null;
				} // End of if ( m_metadataFieldNames != null )

				if ( m_metadataFieldSizes != null )
				{
					m_metadataFieldSizes.Clear();
					m_metadataFieldSizes = null;
				} // End of if ( m_metadataFieldSizes != null )

				if ( m_metadataFieldTags != null )
				{
					m_metadataFieldTags.Clear();
					m_metadataFieldTags = null;
				} // End of if ( m_metadataFieldTags != null )

				if ( m_metadataFieldTypesMap != null )
				{
					m_metadataFieldTypesMap.Clear();
					m_metadataFieldTypesMap = null;
				} // End of if ( m_metadataFieldTypesMap != null )

				if ( m_metadataFieldValues != null )
				{
					m_metadataFieldValues.Clear();
					m_metadataFieldValues = null;
				} // End of if ( m_metadataFieldValues != null )

				if ( m_orderedOutputFieldTags != null )
				{
					m_orderedOutputFieldTags.Clear();
					m_orderedOutputFieldTags = null;
				} // End of if ( m_orderedOutputFieldTags != null )

				m_NITFMetadataModelCleaned = true;
			} // End of if ( !m_NITFMetadataModelCleaned )

		} // End of Cleanup()

		/// <summary>
		/// Returns the array of field tags of the specialized metadata.
		/// </summary>
		/// <returns> array of field tags of the specialized metadata.</returns>
		//
		public override List<String> GetBinaryFieldList()
		{
			// The model's own list is returned, or null before it is filled or after Cleanup.
			return m_binaryFields;
		} // End of GetBinaryFieldList()

		/// <summary>
		/// Gets a group of information about the metadata.
		/// </summary>
		/// <param name="aEditability">Output of a HashMap of the editability status of the metadata field values in aFieldValues.</param>
		/// <param name="aActualFieldSizes">Output of a HashMap of the actual size of the metadata field values in aFieldValues.</param>
		/// <param name="aFieldSizes">Output of a HashMap of the maximum allowable size of the metadata field values in aFieldValues.</param>
		/// <param name="aFieldTypes">Output of a HashMap of the type of the metadata field values in aFieldValues.</param>
		/// <param name="aFieldValues">Output of a HashMap of the metadata field value for the field type.</param>
		/// <param name="aFieldDescriptions">Output of a ordered List of the description strings in each HashMap.</param>
		/// <param name="aFieldNames">Output of a ordered List of the full name of the metadata field corresponding to each field tag.</param>
		/// <param name="aFieldTags">Output of a ordered List of the metadata field tags in the HashMaps.</param>
		/// <param name="aOrderedOutputFieldTags">Output of a ordered List of the metadata field tags in the order to give as output from MetadataModel.</param>
		/// <param name="aDataType">Output of the data type.</param>
		/// <returns><c>true</c> if the output arguments are initialized; <c>false</c> otherwise, and the output arguments are all null values.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		public virtual bool GetMatadata(
			ref Dictionary<System.String, System.Boolean> aEditability,
			ref Dictionary<System.String, System.Int32>  aActualFieldSizes,
			ref Dictionary<System.String, System.Int32>  aFieldSizes,
			ref Dictionary<System.String, System.String> aFieldTypes,
			ref Dictionary<System.String, System.String> aFieldValues,
			ref List<String> aFieldDescriptions, 
			ref List<String> aFieldNames,
			ref List<String> aFieldTags, 
			ref List<String> aOrderedOutputFieldTags, 
			ref String aDataType )
		{
			if ( !m_NITFMetadataModelCleaned )
			{
				// The caller receives this model's own collections, not copies, so changes made
				// through them alter this model; after Cleanup every output is null and the result
				// is false.
				aActualFieldSizes = m_metadataActualFieldSizes;
				aDataType = m_dataType;
				aEditability = m_metadataEditabilityMap;
				aFieldDescriptions = m_metadataFieldDescriptions;
				aFieldNames = m_metadataFieldNames;
				aFieldSizes = m_metadataFieldSizes;
				aFieldTags = m_metadataFieldTags;
				aFieldTypes = m_metadataFieldTypesMap;
				aFieldValues = m_metadataFieldValues;
				aOrderedOutputFieldTags = m_orderedOutputFieldTags;

				return true;

			} // End of if ( !m_NITFMetadataModelCleaned )
			else
			{
				aActualFieldSizes = null;
				aDataType = null;
				aEditability = null;
				aFieldDescriptions = null;
				aFieldNames = null;
				aFieldSizes = null;
				aFieldTags = null;
				aFieldTypes = null;
				aFieldValues = null;
				aOrderedOutputFieldTags = null;

			} // End of else
			return false;

		} // End of GetMatadata( ...aFieldValues... )

		/// <summary>
		/// Returns an integer for the metadata type.
		/// </summary>
		/// <returns>an integer for the metadata type.</returns>
		//
		public abstract int GetMetadataTypeCode();

		/// <summary>
		/// Returns the metadata data type for placement in different fields of the NITF or NSIF (NSIF 1.0 and NSIF 2.0).
		/// </summary>
		/// <returns>the metadata data type for placement in different fields of the NITF or NSIF (NSIF 1.0 and NSIF 2.0).</returns>
		//
		public String GetMetadataType()
		{
			return m_dataType;
		} // End of GetMetadataType()

		/// <summary>
		/// Returns the key by which the metadata type is obtained for placement in different fields of the NITF or NSIF (NSIF 1.0 and NSIF 2.0).
		/// </summary>
		/// <returns>the key by which the metadata type is obtained for placement in different fields of the NITF or NSIF (NSIF 1.0 and NSIF 2.0).</returns> 
		//
		public String GetMetadataTypeKey()
		{
			return m_dataTypeKey;
		} // End of GetMetadataTypeKey()

		/// <summary>
		/// Gets the metadata field value for a specified field tag.
		/// </summary>
		/// <param name="aKey">field tag for a certain metadata field.</param>
		/// <returns> a metadata field value for a specified field tag.</returns>
		/// 
		public String GetMetadataValue( String aKey )
		{
			String strKey, strValue;
			// A null or all-blank key, or a tag that the model does not hold, returns null.
			if ( aKey != null ) strKey = aKey.Trim(); else strKey = "";
			if ( strKey.Length > 0 )
			{
				if ( m_metadataFieldValues != null )
				{
					// Nested tags are looked up in dotted form, for example
					// 'TREFieldTag.NestedTREFieldTag'.
					if ( m_metadataFieldValues.TryGetValue( strKey, out strValue ) ) return strValue;
				} // End of if ( m_metadataFieldValues != null )
			} // End of if ( strKey.Length > 0 )
			return null;

		} // End of GetMetadataValue( aKey )

		/// <summary>
		/// Gets the NITF version of this metadata model.
		/// </summary>
		/// <returns>the NITF version of this metadata model.</returns>
		//
		public String GetNITFFileVersion()
		{
			return m_NITFFileVersion;
		} // End of GetNITFFileVersion()

		/// <summary>
		/// Gets the NITF Version Number.
		/// </summary>
		/// <returns> NITF Version Number.</returns>
		//
		public int GetNITFVersionNumber()
		{
			return m_NITFVersionNumber;
		} // End of GetNITFVersionNumber()

		/// <summary>
		/// Checks if the metadata is a Tagged Record Extension (TRE).
		/// </summary>
		/// <returns><c>true</c> if the NITF Metadata Model contains a TRE,
		/// <c>false</c> otherwise.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		public bool IsTRE()
		{
			return m_isTRE;
		} // End of IsTRE()

		#endregion

		#region state variables

		/// <summary>
		/// An map of the editability status of the metadata field values in m_metadataFieldValues.
		/// </summary>
		protected Dictionary<System.String, System.Boolean>	m_metadataEditabilityMap = null;

		/// <summary>
		/// An map of the actual field size in bytes for the field values in m_metadataFieldValues.
		/// </summary>
		protected Dictionary<System.String, System.Int32>		m_metadataActualFieldSizes = null;

		/// <summary>
		/// An map of the declared field size in bytes for the field values in m_metadataFieldValues.
		/// </summary>
		protected Dictionary<System.String, System.Int32>		m_metadataFieldSizes = null;

		/// <summary>
		/// An map of the data type for the field display strings in m_metadataFieldValues.
		/// </summary>
		protected Dictionary<System.String, System.String>	m_metadataFieldTypesMap = null;

		/// <summary>
		/// An map of the field display strings for the field tags.
		/// </summary>
		protected Dictionary<System.String, System.String>	m_metadataFieldValues = null;

		/// <summary>
		/// Specifies whether the metadata is a Tagged Record Extension (TRE).
		/// </summary>
		protected bool				m_isTRE = false;

		/// <summary>
		/// The NITF version number.
		/// </summary>
		protected int				m_NITFVersionNumber = ISDModelCnst.IntNITFVersionNumberUninitialized();

		/// <summary>
		/// An List containing the names of the metadata fields that contain binary data.
		/// </summary>
		protected List<String>		m_binaryFields = null;
		
		/// <summary>
		/// An ordered list of field descriptions for field tags.
		/// </summary>
		protected List<String>		m_metadataFieldDescriptions = null;

		/// <summary>
		/// An ordered list of field names for field tags.
		/// </summary>
		protected List<String>		m_metadataFieldNames = null;
		
		/// <summary>
		/// An List of the field tags 'for both the top level metadata fields
		/// and the nested metadata fields'.  For nested lists, each list index
		/// is prepended by each 'top level metadata field tag and a dot separator'
		/// to produce a 'nested' list.  Hence, those of these 'nested' field tags
		/// wiil be 'TREFieldTag.NestedTREFieldTag' for TRE's
		/// and 'NITFFileHeaderFieldTag.NestedNITFFileHeaderFieldTag' for the file header.
		/// </summary>
		protected List<String>		m_metadataFieldTags = null;

		/// <summary>
		/// An ordered list of field tags for the output of the metadata model.
		/// </summary>
		protected List<String>		m_orderedOutputFieldTags = null;

		/// <summary>
		/// Specifies the Metadata's TRE or NITF file header data type.
		/// </summary>
		protected String			m_dataType = null;

		/// <summary>
		/// Specifies the Metadata's TRE or NITF file header data type key.
		/// </summary>
		protected String			m_dataTypeKey = null;

		/// <summary>
		/// Specifies the Metadata's NITF file version.
		/// </summary>
		protected String			m_NITFFileVersion = null;

		/// <summary>
		/// Specifies whether this NITF Metadata Model is already cleaned.
		/// </summary>
		private bool				m_NITFMetadataModelCleaned = false;

		/// <summary>
		/// Flags telling which of the cached version numbers are already initialized.
		/// </summary>
		private static uint			s_versionNumberInitFlags = 0;

		/// <summary>
		/// The cached NITF 2.0 version number.
		/// </summary>
		private static int			s_versionNumberNITF20;

		/// <summary>
		/// The cached NITF 2.1 version number.
		/// </summary>
		private static int			s_versionNumberNITF21;

		/// <summary>
		/// The cached NSIF 1.0 version number.
		/// </summary>
		private static int			s_versionNumberNSIF10;

		/// <summary>
		/// The cached unknown NITF version number.
		/// </summary>
		private static int			s_versionNumberUnknown;

		/// <summary>
		/// Constructs a new NITFMetadataModel object.
		/// </summary>
		//
		protected NITFMetadataModel() : base()
		{

		} // End of NITFMetadataModel()

		/// <summary>
		/// Constructs a new NITFMetadataModel object from one native group of raw NITF metadata: the
		/// file header, a segment's subheader or a TRE.
		/// </summary>
		/// <param name="aNativeRawNITFMetadata">input pointer to the native raw NITF metadata.</param>
		//
		protected unsafe NITFMetadataModel( RawNITFMetadata * aNativeRawNITFMetadata ) : base()
		{
			RawNITFMetadata.Kind	kind;
			String					strFieldTag;
			int						i;

			SetISDModelType();
			if ( aNativeRawNITFMetadata != null )
			{
				kind = aNativeRawNITFMetadata->getKind();
				m_isTRE = ( kind == RawNITFMetadata.Kind.TaggedRecordExtension );
				m_isGenericData = m_isTRE && !aNativeRawNITFMetadata->isRegisteredTRE();
				switch ( kind )
				{
					case RawNITFMetadata.Kind.FileHeader:
						m_dataType = ISDModelCnst.StrNITFHeaderNITFFileHeader();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataNITFFileHeader();
						break;
					case RawNITFMetadata.Kind.ImageSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderImageSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataImageSegment();
						break;
					case RawNITFMetadata.Kind.GraphicSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderGraphicSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataGraphicSegment();
						break;
					case RawNITFMetadata.Kind.SymbolSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderSymbolSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataSymbolSegment();
						break;
					case RawNITFMetadata.Kind.LabelSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderLabelSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataLabelSegment();
						break;
					case RawNITFMetadata.Kind.TextSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderTextSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataTextSegment();
						break;
					case RawNITFMetadata.Kind.DataExtensionSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderDataExtensionSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataDataExtensionSegment();
						break;
					case RawNITFMetadata.Kind.ReservedExtensionSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderReservedExtensionSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataReservedExtensionSegment();
						break;
					case RawNITFMetadata.Kind.ReservedSegment:
						m_dataType = ISDModelCnst.StrNITFHeaderReservedSegment();
						m_dataTypeKey = ISDModelCnst.StrKeyCSMNITFMetadataReservedSegment();
						break;
					default:
						// A TRE's data type is its CETAG.
						m_dataType = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getCETAG() );
						m_dataTypeKey = ISDModelCnst.StrKeyTRE();
						break;
				} // End of switch ( kind )

				// A header or subheader carries the file's version; a TRE the unknown version, which
				// is valid for a TRE alone, so m_isTRE is set first.
				m_isValid = ( SetNITFFileVersion( aNativeRawNITFMetadata->getNITFVersionNumber() ) == 0 );

				m_binaryFields = new List<String>();
				m_metadataActualFieldSizes = new Dictionary<String, Int32>();
				m_metadataEditabilityMap = new Dictionary<String, Boolean>();
				m_metadataFieldDescriptions = new List<String>();
				m_metadataFieldNames = new List<String>();
				m_metadataFieldSizes = new Dictionary<String, Int32>();
				m_metadataFieldTags = new List<String>();
				m_metadataFieldTypesMap = new Dictionary<String, String>();
				m_metadataFieldValues = new Dictionary<String, String>();
				m_orderedOutputFieldTags = new List<String>();

				for ( i=0; i<aNativeRawNITFMetadata->getNumFields(); i++ )
				{
					strFieldTag = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getFieldTag( i ) );
					m_metadataFieldTags.Add( strFieldTag );
					m_metadataFieldNames.Add( Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getFieldName( i ) ) );
					m_metadataFieldDescriptions.Add( Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getFieldDescription( i ) ) );
					m_metadataFieldValues[ strFieldTag ] = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getFieldValue( i ) );
					m_metadataFieldSizes[ strFieldTag ] = aNativeRawNITFMetadata->getFieldSize( i );
					m_metadataActualFieldSizes[ strFieldTag ] = aNativeRawNITFMetadata->getFieldActualSize( i );
					m_metadataFieldTypesMap[ strFieldTag ] = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getFieldType( i ) );
					m_metadataEditabilityMap[ strFieldTag ] = aNativeRawNITFMetadata->isFieldEditable( i );
					// A nested tag 'COUNTTAG.FIELDn' is not a top level tag of the output.
					if ( strFieldTag.IndexOf( '.' ) < 0 ) m_orderedOutputFieldTags.Add( strFieldTag );
					if ( aNativeRawNITFMetadata->isFieldBinary( i ) ) m_binaryFields.Add( strFieldTag );
				} // End of for ( i=0; i<aNativeRawNITFMetadata->getNumFields(); i++ )
				m_containBinaryFields = ( m_binaryFields.Count > 0 );

				m_rawDataStream = new String( (SByte *) aNativeRawNITFMetadata->getRawData(), 0,
					aNativeRawNITFMetadata->getRawDataLength(), System.Text.Encoding.Latin1 );
				m_rawDataStreamDescription = ( m_isTRE ? ISDModelCnst.StrNITFHeaderTaggedRecordExtension() + " " + m_dataType
					: ( kind == RawNITFMetadata.Kind.FileHeader ) ? m_dataType : m_dataType + " subheader" )
					+ ", " + m_rawDataStream.Length + " bytes";
			} // End of if ( aNativeRawNITFMetadata != null )

		} // End of NITFMetadataModel( aNativeRawNITFMetadata )

		#endregion

		#region unsafe operations - needed for implementing structure pointers

		/// <summary>
		/// Sets the ISD Model type.
		/// </summary>
		//
		protected override void SetISDModelType()
		{
			m_isdModelType = ISDMetadataModel.ISDModelType.esriISDModelTypeNITF;

		} // End of SetISDModelType()

		/// <summary>
		/// Sets the NITF version number and NITF file version.
		/// </summary>
		/// <param name="aNITFFileVersionNumber">NITF file version number.</param>
		/// <returns>0 if the NITF version was set successfully, 1 otherwise.</returns>
		//
		private int SetNITFFileVersion( int aNITFFileVersionNumber )
		{
			// Each bit of s_versionNumberInitFlags marks one cached constant: 0x1 NITF 2.0, 0x2
			// NITF 2.1, 0x4 NSIF 1.0, 0x8 unknown. The bit is set before the call and cleared
			// again in the finally block if the call throws, so the next call retries instead of
			// using an unset value.
			if ( ( s_versionNumberInitFlags & 0x1u ) == 0 )
			{
				s_versionNumberInitFlags = ( s_versionNumberInitFlags | 0x1u );
				bool isSet = false;
				try
				{
					s_versionNumberNITF20 = ISDModelCnst.IntNITFVersionNumber20();
					isSet = true;
				}
				finally
				{
					if ( !isSet ) s_versionNumberInitFlags = ( s_versionNumberInitFlags & ~0x1u );
				}
			} // End of if ( ... )
			if ( ( s_versionNumberInitFlags & 0x2u ) == 0 )
			{
				s_versionNumberInitFlags = ( s_versionNumberInitFlags | 0x2u );
				bool isSet = false;
				try
				{
					s_versionNumberNITF21 = ISDModelCnst.IntNITFVersionNumber21();
					isSet = true;
				}
				finally
				{
					if ( !isSet ) s_versionNumberInitFlags = ( s_versionNumberInitFlags & ~0x2u );
				}
			} // End of if ( ... )
			if ( ( s_versionNumberInitFlags & 0x4u ) == 0 )
			{
				s_versionNumberInitFlags = ( s_versionNumberInitFlags | 0x4u );
				bool isSet = false;
				try
				{
					s_versionNumberNSIF10 = ISDModelCnst.IntNSIFVersionNumber10();
					isSet = true;
				}
				finally
				{
					if ( !isSet ) s_versionNumberInitFlags = ( s_versionNumberInitFlags & ~0x4u );
				}
			} // End of if ( ... )
			if ( ( s_versionNumberInitFlags & 0x8u ) == 0 )
			{
				s_versionNumberInitFlags = ( s_versionNumberInitFlags | 0x8u );
				bool isSet = false;
				try
				{
					s_versionNumberUnknown = ISDModelCnst.IntNITFVersionNumberUnknown();
					isSet = true;
				}
				finally
				{
					if ( !isSet ) s_versionNumberInitFlags = ( s_versionNumberInitFlags & ~0x8u );
				}
			} // End of if ( ... )

			// Returns 0 when the number matches a known version, 1 for any other number or after
			// Cleanup. The unknown version number is accepted only for a TRE, whose file version
			// is then set to the not-applicable string; for other metadata it falls through to 1.
			if ( !m_NITFMetadataModelCleaned )
			{
				if ( aNITFFileVersionNumber == s_versionNumberNITF20 )
				{
					m_NITFFileVersion = ISDModelCnst.StrNITFHeaderIDNITF20();
					m_NITFVersionNumber = s_versionNumberNITF20;
					return 0;
				} // End of if ( ... )
				else if ( aNITFFileVersionNumber == s_versionNumberNITF21 )
				{
					m_NITFFileVersion = ISDModelCnst.StrNITFHeaderIDNITF21();
					m_NITFVersionNumber = s_versionNumberNITF21;
					return 0;
				} // End of else if ( ... )
				else if ( aNITFFileVersionNumber == s_versionNumberNSIF10 )
				{
					m_NITFFileVersion = ISDModelCnst.StrNITFHeaderIDNSIF10();
					m_NITFVersionNumber = s_versionNumberNSIF10;
					return 0;
				} // End of else if ( ... )
				else if ( aNITFFileVersionNumber == s_versionNumberUnknown )
				{
					if ( m_isTRE )
					{
						m_NITFFileVersion = ISDModelCnst.StrNA();
						m_NITFVersionNumber = s_versionNumberUnknown;
						return 0;
					} // End of if ( m_isTRE )
				} // End of else if ( ... )
			} // End of if ( !m_NITFMetadataModelCleaned )
			return 1;

		} // End of SetNITFFileVersion( aNITFFileVersionNumber )

		#endregion

	} // End of NITFMetadataModel

	/// <summary>
	/// The NITF/NSIF Metadata Model for the TRE Tagged Metadata Format Group.
	/// </summary>
	/// 
	[CLSCompliant(false)]	
	public sealed class NITFMetadataModelTRE : NITFMetadataModel
	{
		#region safe operations

		/// <summary>
		/// Cleans up the object.
		/// </summary>
		//
		public override sealed void Cleanup()
		{
			// The base cleanup runs first, then the TRE fields are reset; the flag set last makes
			// repeated calls do nothing.
			if ( !m_NITFMetadataModelTRECleaned )
			{
				base.Cleanup();

				m_isGenericTRE = false;
				m_treCERETag = null;
				m_treDescription = null;
				m_treName = null;
				m_treRegistrationGroup = null;
				m_treSecurityClassification = null;
				m_treType = null;

				m_NITFMetadataModelTRECleaned = true;
			} // End of if ( !m_NITFMetadataModelTRECleaned )

		} // End of Cleanup()

		/// <summary>
		/// Returns an integer for the metadata type.
		/// </summary>
		/// <returns>an integer for the metadata type of a TRE.</returns>
		//
		public override sealed int GetMetadataTypeCode()
		{
			return ISDModelCnst.CODE_TRE_NITF_METADATA_MODEL;
		} // End of GetMetadataTypeCode()

		/// <summary>
		/// Gets the TRE-5 security classification.
		/// </summary>
		/// <returns> the TRE-5 security classification.</returns>
		//
		public String GetSecurityClassification()
		{
			return m_treSecurityClassification;
		} // End of GetSecurityClassification()

		/// <summary>
		/// Gets the TRE-CE field tag.
		/// </summary>
		/// <returns> the TRE-CE field tag.</returns>
		//
		public String GetTRECERETag()
		{
			return m_treCERETag;
		} // End of GetTRECERETag()

		/// <summary>
		/// Gets the TRE-2 description.
		/// </summary>
		/// <returns> the TRE-2 description.</returns>
		//
		public String GetTREDescription()
		{
			return m_treDescription;
		} // End of GetTREDescription()

		/// <summary>
		/// Gets the TRE-4 name.
		/// </summary>
		/// <returns> the TRE-4 name.</returns>
		//
		public String GetTREName()
		{
			return m_treName;
		} // End of GetTREName()

		/// <summary>
		/// Gets the TRE-3 TRE registration group.
		/// </summary>
		/// <returns> the TRE-3 TRE registration group.</returns>
		//
		public String GetTRERegistrationGroup()
		{
			return m_treRegistrationGroup;
		} // End of GetTRERegistrationGroup()

		/// <summary>
		/// Gets the TRE-1 TRE type.
		/// </summary>
		/// <returns> the TRE-1 TRE type.</returns>
		//
		public String GetTREType()
		{
			return m_treType;
		} // End of GetTREType()

		/// <summary>
		/// Checks if the TRE metadata is generic.
		/// </summary>
		/// <returns><c>true</c> if the metadata TRE is generic,
		/// <c>false</c> otherwise.</returns>
		//
		[return: MarshalAsAttribute(UnmanagedType.U1)] 
		public bool IsGenericTRE()
		{
			return m_isGenericTRE;
		} // End of IsGenericTRE()

		#endregion

		#region state variables

		/// <summary>
		/// Specifies whether the metadata TRE is generic.
		/// </summary>
		private bool				m_isGenericTRE = false;

		/// <summary>
		/// The TRE-7 tag.
		/// </summary>
		private String				m_treCERETag = null;

		/// <summary>
		/// The TRE-2 description.
		/// </summary>
		private String				m_treDescription = null;

		/// <summary>
		/// The TRE-4 name.
		/// </summary>
		private String				m_treName = null;

		/// <summary>
		/// The TRE-3 TRE registration group.
		/// </summary>
		private String				m_treRegistrationGroup = null;

		/// <summary>
		/// The TRE-5 security classification.
		/// </summary>
		private String				m_treSecurityClassification = null;

		/// <summary>
		/// The TRE-1 TRE type.
		/// </summary>
		private String				m_treType = null;
	
		/// <summary>
		/// Specifies whether this NITF Metadata Model is already cleaned.
		/// </summary>
		private bool				m_NITFMetadataModelTRECleaned = false;

		/// <summary>
		/// Constructs a new NITFMetadataModelTRE object.
		/// </summary>
		//
		private NITFMetadataModelTRE() : base()
		{

		} // End of NITFMetadataModelTRE()

		/// <summary>
		/// Constructs a new NITFMetadataModelTRE object from a native TRE and its registry entry.
		/// </summary>
		/// <param name="aNativeRawNITFMetadata">input pointer to the native raw metadata of the TRE.</param>
		//
		public unsafe NITFMetadataModelTRE( RawNITFMetadata * aNativeRawNITFMetadata ) : base( aNativeRawNITFMetadata )
		{
			if ( aNativeRawNITFMetadata != null )
			{
				// A TRE that the registry does not describe is generic: it has a CETAG and no entry.
				m_isGenericTRE = !aNativeRawNITFMetadata->isRegisteredTRE();
				m_treCERETag = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getCETAG() );
				m_treDescription = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getTREDescription() );
				m_treName = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getTREName() );
				m_treRegistrationGroup = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getTRERegistrationGroup() );
				m_treSecurityClassification = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getTRESecurityClassification() );
				m_treType = Marshal.PtrToStringAnsi( (IntPtr) aNativeRawNITFMetadata->getTREType() );
			} // End of if ( aNativeRawNITFMetadata != null )

		} // End of NITFMetadataModelTRE( aNativeRawNITFMetadata )

		#endregion

	} // End of class NITFMetadataModelTRE

} // End of namespace ESRI.SensorModel.CSM.Model
