/*
 * Persists the account fields as a binary file under Application.persistentDataPath by supplying
 * the path, load and save steps to GAMEDATA_FILE. LoadData and SaveData must keep the same order:
 * email, SNS id, token, friend id, then the SNS type as Int32 and the terms flag. Empty or null
 * strings are written as the literal "empty" and read back as string.Empty.
 */
using System;
using System.IO;
using UnityEngine;
using creatures;
namespace Creatures
{
    public class AccountData : GAMEDATA_FILE
    {

        public bool                _isTermsPopupAgree;
        public string              _email = string.Empty;
        public string              _mySnsID = string.Empty;
        public string              _token = string.Empty;
        public string              _friendFacebookId = string.Empty;
        public Request.SnsType     _snsType = Request.SnsType.GUEST;

        public AccountData() : base( GameDataType.Account ) {}

        protected override string GetFileFullPath()
        {
            // The path is built only on the first call and cached in _fileFullPath.
            if( string.IsNullOrEmpty( _fileFullPath ) )
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.Append( Application.persistentDataPath );
                sb.Append( "/accountdata.data" );
                
                _fileFullPath = sb.ToString();
            }

            return _fileFullPath;
        }

        protected override bool LoadData( BinaryReader binReader )
        {
            _email = binReader.ReadString();
            // A stored value that is literally "empty" also loads as string.Empty, since the
            // marker and real text cannot be told apart.
            if( _email.Equals( "empty" ) )
                _email = string.Empty;

            _mySnsID = binReader.ReadString();
            if( _mySnsID.Equals( "empty" ) )
                _mySnsID = string.Empty;

            _token = binReader.ReadString();
            if( _token.Equals( "empty" ) )
                _token = string.Empty;

            _friendFacebookId = binReader.ReadString();
            if( _friendFacebookId.Equals( "empty" ) )
                _friendFacebookId = string.Empty;

            // Reads back the int written by SaveData, so the enum's numeric values decide which
            // type a saved file loads as.
            _snsType    = ( Request.SnsType ) binReader.ReadInt32();
            _isTermsPopupAgree = binReader.ReadBoolean();

            return true;
        }


        protected override void SaveData( BinaryWriter binWriter )
        {
            // ReadString needs a string for each field, so a marker is written in place of null or
            // empty.
            if( string.IsNullOrEmpty(_email) )
                binWriter.Write( "empty" );
            else
                binWriter.Write( _email );

            if( string.IsNullOrEmpty( _mySnsID ) )
                binWriter.Write( "empty" );
            else
                binWriter.Write( _mySnsID );

            if( string.IsNullOrEmpty( _token ) )
                binWriter.Write( "empty" );
            else
                binWriter.Write( _token );

            if( string.IsNullOrEmpty( _friendFacebookId ) )
                binWriter.Write( "empty" );
            else
                binWriter.Write( _friendFacebookId );

            binWriter.Write( (int) _snsType );
            binWriter.Write( _isTermsPopupAgree );
        }

        /// <summary>
        /// Public wrapper so AccountInfo can check for and delete the file at the protected path.
        /// </summary>
        public string GetAccountDataFullpath()
        {
            return GetFileFullPath();
        }

    }
}
