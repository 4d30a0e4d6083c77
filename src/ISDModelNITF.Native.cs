using System;
using System.Collections.Generic;

namespace ESRI.SensorModel.CSM.Model
{
	public abstract partial class ISDModelNITF
	{
		#region unsafe operations - needed for implementing structure pointers

		/// <summary>
		/// Gets what can be measured on an image segment with a sensor model.
		/// </summary>
		/// <param name="aImageSegment">index of the image segment.</param>
		/// <param name="aSensorModel">name of the sensor model.</param>
		/// <returns><c>true</c> if the sensor model can be built for the image segment, <c>false</c> otherwise.</returns>
		//
		public override unsafe bool GetMensurationCapabilities( ref bool aErrorPropagationCapable,
			ref bool aMonoscopicMensurationCapable, ref bool aMultiscopicMensurationCapable,
			ref bool aShadowMensurationCapable, ref bool aStereoscopicMensurationCapable,
			Int32 aImageSegment, String aSensorModel )
		{
			ImageSupportDataNITF	* pNative;
			String					strSensorModel;

			// Every flag is false unless the native ISD answers for a known segment and model.
			aErrorPropagationCapable = aMonoscopicMensurationCapable = aMultiscopicMensurationCapable = false;
			aShadowMensurationCapable = aStereoscopicMensurationCapable = false;
			if ( aSensorModel != null ) strSensorModel = aSensorModel.Trim(); else strSensorModel = "";

			pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
			if ( !m_ISDModelNITFCleaned && ( pNative != null ) && ( aImageSegment >= 0 ) && ( strSensorModel.Length > 0 ) )
			{
				return pNative->GetNITFMensurationCapabilities( (UInt32) aImageSegment, strSensorModel,
					ref aErrorPropagationCapable, ref aMonoscopicMensurationCapable, ref aMultiscopicMensurationCapable,
					ref aShadowMensurationCapable, ref aStereoscopicMensurationCapable );
			} // End of if ( !m_ISDModelNITFCleaned && ... )
			return false;

		} // End of GetMensurationCapabilities( ..., aImageSegment, aSensorModel )

		/// <summary>
		/// Builds one metadata model per segment of a kind from the native ISD's raw metadata.
		/// </summary>
		/// <param name="aKind">the kind of segment; the file header is the one segment of its kind.</param>
		/// <returns>the valid models in file order, or null without native data.</returns>
		//
		protected unsafe List<ISDMetadataModel> CreateMetadataModels( RawNITFMetadata.Kind aKind )
		{
			ImageSupportDataNITF			* pNative;
			List<ISDMetadataModel>			tMetadataModels = null;
			NITFMetadataModelStdDataSegment	tMetadataModel;
			int								i;

			pNative = (ImageSupportDataNITF *) m_pNativeImageSupportData;
			if ( !m_ISDModelNITFCleaned && ( pNative != null ) )
			{
				tMetadataModels = new List<ISDMetadataModel>();
				for ( i=0; i<pNative->GetNITFNumberOfSegments( aKind ); i++ )
				{
					tMetadataModel = new NITFMetadataModelStdDataSegment( pNative->GetNITFSegmentMetadata( aKind, i ) );
					// A model that is not valid has cleaned itself up and is left out.
					if ( tMetadataModel.IsValid() ) tMetadataModels.Add( tMetadataModel );
				} // End of for ( i=0; i<pNative->GetNITFNumberOfSegments( aKind ); i++ )
			} // End of if ( !m_ISDModelNITFCleaned && ( pNative != null ) )
			return tMetadataModels;

		} // End of CreateMetadataModels( aKind )

		#endregion

		#region safe operations

		/// <summary>
		/// Gets the file type and version.
		/// </summary>
		/// <returns> the NITF header ID of the file's version, or the raster format name before initialization or after Cleanup.</returns>
		//
		public override String GetFileTypeAndVersion()
		{
			if ( m_initialized )
			{
				if ( m_NITFVersionNumber == ISDModelCnst.IntNITFVersionNumber20() ) return ISDModelCnst.StrNITFHeaderIDNITF20();
				if ( m_NITFVersionNumber == ISDModelCnst.IntNITFVersionNumber21() ) return ISDModelCnst.StrNITFHeaderIDNITF21();
			} // End of if ( m_initialized )
			return ISDModelCnst.StrSupportedISDRasterFormatNITF();

		} // End of GetFileTypeAndVersion()

		/// <summary>
		/// Gets the unique identifier of an image segment.
		/// </summary>
		/// <param name="aImageSegmentIdx">index of the image segment.</param>
		/// <returns> the unique ID of the image segment's metadata model, or null.</returns>
		//
		public override String GetImageIdentifier( Int32 aImageSegmentIdx )
		{
			NITFMetadataModel tMetadataModel = GetImageSegmentMetadataModel( aImageSegmentIdx );

			return ( tMetadataModel != null ) ? tMetadataModel.GetUniqueID() : null;

		} // End of GetImageIdentifier( aImageSegmentIdx )

		/// <summary>
		/// Gets the index of the image segment with a unique identifier.
		/// </summary>
		/// <param name="aUniqueImageSegmentID">unique identifier of the image segment.</param>
		/// <returns> the index of the image segment, or -1.</returns>
		//
		public override int GetImageSegmentIndex( String aUniqueImageSegmentID )
		{
			NITFMetadataModel	tMetadataModel;
			String				strImageSegmentID;
			int					i;

			if ( aUniqueImageSegmentID != null ) strImageSegmentID = aUniqueImageSegmentID.Trim(); else strImageSegmentID = null;
			for ( i=0; ( tMetadataModel = GetImageSegmentMetadataModel( i ) ) != null; i++ )
			{
				if ( tMetadataModel.GetUniqueID() == strImageSegmentID ) return i;
			} // End of for ( i=0; ... )
			return -1;

		} // End of GetImageSegmentIndex( aUniqueImageSegmentID )

		/// <summary>
		/// Gets what can be measured on an image segment with a sensor model.
		/// </summary>
		/// <param name="aImageSegmentID">unique identifier of the image segment.</param>
		/// <param name="aSensorModel">name of the sensor model.</param>
		/// <returns><c>true</c> if the sensor model can be built for the image segment, <c>false</c> otherwise.</returns>
		//
		public override bool GetMensurationCapabilities( ref bool aErrorPropagationCapable,
			ref bool aMonoscopicMensurationCapable, ref bool aMultiscopicMensurationCapable,
			ref bool aShadowMensurationCapable, ref bool aStereoscopicMensurationCapable,
			String aImageSegmentID, String aSensorModel )
		{
			return GetMensurationCapabilities( ref aErrorPropagationCapable, ref aMonoscopicMensurationCapable,
				ref aMultiscopicMensurationCapable, ref aShadowMensurationCapable, ref aStereoscopicMensurationCapable,
				GetImageSegmentIndex( aImageSegmentID ), aSensorModel );

		} // End of GetMensurationCapabilities( ..., aImageSegmentID, aSensorModel )

		/// <summary>
		/// Gets the sensor type of an image segment from its ICAT field.
		/// </summary>
		/// <param name="aImageSegmentIdx">index of the image segment.</param>
		/// <returns> EO, IR, SAR or UNKNOWN; null for an index out of range.</returns>
		//
		public override String GetSensorType( Int32 aImageSegmentIdx )
		{
			NITFMetadataModel tMetadataModel = GetImageSegmentMetadataModel( aImageSegmentIdx );

			if ( tMetadataModel == null ) return null;
			switch ( tMetadataModel.GetMetadataValue( "ICAT" ) )
			{
				case "VIS":
				case "MS":
				case "HS":
					return "EO";
				case "IR":
					return "IR";
				case "SAR":
				case "SARIQ":
					return "SAR";
				default:
					return ISDModelCnst.StrUpperUnknown();
			} // End of switch ( ... )

		} // End of GetSensorType( aImageSegmentIdx )

		/// <summary>
		/// Gets the sensor type of an image segment from its ICAT field.
		/// </summary>
		/// <param name="aImageUniqueID">unique identifier of the image segment.</param>
		/// <returns> EO, IR, SAR or UNKNOWN; null for an unknown identifier.</returns>
		//
		public override String GetSensorType( String aImageUniqueID )
		{
			return GetSensorType( GetImageSegmentIndex( aImageUniqueID ) );

		} // End of GetSensorType( aImageUniqueID )

		/// <summary>
		/// Gets the metadata model of an image segment, building the image segment models on demand.
		/// </summary>
		/// <param name="aImageSegmentIdx">index of the image segment.</param>
		/// <returns> the metadata model, or null for an index out of range or after Cleanup.</returns>
		//
		protected NITFMetadataModel GetImageSegmentMetadataModel( Int32 aImageSegmentIdx )
		{
			if ( !m_ISDModelNITFCleaned )
			{
				if ( ( m_imageSegmentMetadataModels == null ) && !m_ISMetadataModelsInitialized ) CreateImageSegmentMetadataModels();
				if ( ( m_imageSegmentMetadataModels != null ) && ( aImageSegmentIdx >= 0 ) && ( aImageSegmentIdx < m_imageSegmentMetadataModels.Count ) )
				{
					return (NITFMetadataModel) m_imageSegmentMetadataModels[aImageSegmentIdx];
				} // End of if ( ( m_imageSegmentMetadataModels != null ) && ... )
			} // End of if ( !m_ISDModelNITFCleaned )
			return null;

		} // End of GetImageSegmentMetadataModel( aImageSegmentIdx )

		/// <summary>
		/// Copies a List of Metadata Models, so that callers cannot change the cached list.
		/// </summary>
		/// <param name="aMetadataModels">the cached list, or null.</param>
		/// <returns> a new list with the same models; empty for a null list.</returns>
		//
		protected static List<ISDMetadataModel> CopyMetadataModels( List<ISDMetadataModel> aMetadataModels )
		{
			List<ISDMetadataModel> tMetadataModels = new List<ISDMetadataModel>();

			if ( aMetadataModels != null ) tMetadataModels.AddRange( aMetadataModels );
			return tMetadataModels;

		} // End of CopyMetadataModels( aMetadataModels )

		#endregion

		#region creating functions

		/// <summary>
		/// Creates the DESMetadataModels.
		/// </summary>
		//
		protected virtual void CreateDESMetadataModels()
		{
			m_DESMetadataModelsInitialized = true;
			m_desMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.DataExtensionSegment );

		} // End of CreateDESMetadataModels()

		/// <summary>
		/// Creates the ImageSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CreateImageSegmentMetadataModels()
		{
			m_ISMetadataModelsInitialized = true;
			m_imageSegmentMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.ImageSegment );

		} // End of CreateImageSegmentMetadataModels()

		/// <summary>
		/// Creates the NITFFileHeaderMetadataModel.
		/// </summary>
		//
		protected virtual void CreateNITFFileHeaderMetadataModel()
		{
			List<ISDMetadataModel> tMetadataModels;

			m_fileHeaderMetadataModelsInitialized = true;
			tMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.FileHeader );
			if ( ( tMetadataModels != null ) && ( tMetadataModels.Count > 0 ) )
			{
				m_nitfFileHeaderMetadataModel = (NITFMetadataModel) tMetadataModels[0];
			} // End of if ( ( tMetadataModels != null ) && ( tMetadataModels.Count > 0 ) )

		} // End of CreateNITFFileHeaderMetadataModel()

		/// <summary>
		/// Creates the ReservedSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CreateReservedSegmentMetadataModels()
		{
			m_RSMetadataModelsInitialized = true;
			m_reservedSegmentMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.ReservedSegment );

		} // End of CreateReservedSegmentMetadataModels()

		/// <summary>
		/// Creates the RESMetadataModels.
		/// </summary>
		//
		protected virtual void CreateRESMetadataModels()
		{
			m_RESMetadataModelsInitialized = true;
			m_resMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.ReservedExtensionSegment );

		} // End of CreateRESMetadataModels()

		/// <summary>
		/// Creates the TextSegmentMetadataModels.
		/// </summary>
		//
		protected virtual void CreateTextSegmentMetadataModels()
		{
			m_TSMetadataModelsInitialized = true;
			m_textSegmentMetadataModels = CreateMetadataModels( RawNITFMetadata.Kind.TextSegment );

		} // End of CreateTextSegmentMetadataModels()

		#endregion

	} // End of class ISDModelNITF

} // End of namespace ESRI.SensorModel.CSM.Model
