/*
 * Keeps a SaveDocument in a ScriptableObject as raw bytes; each read of Document parses a new
 * copy, and each assignment re-serializes it.
 */
using UnityEngine;

namespace BRIBEVEL.Core
{

    public class SaveDocumentAsset : ScriptableObject
    {
        [HideInInspector]
        public byte[] _data;

        public SaveDocument Document
        {
            get
            {
                return SaveDocument.FromRawBytes(_data);
            }
            set
            {
                _data = value.ToRawBytes();
            }
        }  
    }
}
