/*
 * Carries an integer id and a string of heroes as optional protocol buffer fields 1 and 2, each
 * paired with a flag that records whether it was set. Every setter, including the missionId and
 * strActors aliases, goes through SetId or SetHeros, which raise the flag and clear the cached
 * size. SerializedSize and WriteTo include only flagged fields, and MergeFrom fills a given
 * instance from tags 8 and 18.
 */
namespace com.elvitix.mo.message {
  using pb = global::Google.ProtocolBuffers;
  using pbc = global::Google.ProtocolBuffers.Collections;
  using pbd = global::Google.ProtocolBuffers.Descriptors;
  using scg = global::System.Collections.Generic;
  #region Netline
    [global::System.Serializable]
    public class CSDispatchTaskStart : PacketDistributed {
        public const int IdFieldNumber = 1;
        public const int HerosFieldNumber = 2;

        /// <summary>
        /// Stays false until a value is assigned, even one equal to the default 0, and decides
        /// whether field 1 is sized and written.
        /// </summary>
        private bool hasId;
        private int id_ = 0;

        private bool hasHeros;
        private string heros_ = string.Empty;

        private int memoizedSerializedSize = -1;

        public CSDispatchTaskStart() {
            }

        public bool HasId {
            get {return hasId;}
        }

        /// <summary>
        /// Reads and writes through Id, so assigning it also sets hasId.
        /// </summary>
        public int missionId { get { return Id; } set { Id = value; } }
        public int Id {
            get {return id_;}
            set {SetId(value);}
        }

        public void SetId(int value) {
            hasId = true;
            memoizedSerializedSize = -1;
            id_ = value;
        }

        public bool HasHeros {
            get {return hasHeros;}
        }

        public string strActors { get { return Heros; } set { Heros = value; } }
        public string Heros {
            get {return heros_;}
            set {SetHeros(value);}
        }

        /// <summary>
        /// Clearing memoizedSerializedSize keeps SerializedSize from returning a size computed for
        /// the old string.
        /// </summary>
        public void SetHeros(string value) {
            hasHeros = true;
            memoizedSerializedSize = -1;
            heros_ = value;
        }

        public override int SerializedSize() {
                int size = memoizedSerializedSize;
                if (size != -1) {
                    return size;
                }

                size = 0;
                if (HasId) {
                    // An id of 5 costs 1 tag byte plus 1 value byte; a negative id costs 1 + 10.
                    size += pb::CodedOutputStream.ComputeInt32Size(1, Id);
                    }
                if (HasHeros) {
                    size += pb::CodedOutputStream.ComputeStringSize(2, Heros);
                    }
                memoizedSerializedSize = size;
                return size;
        }

        public override void WriteTo(pb::CodedOutputStream output) {
            int size = SerializedSize();
            if (HasId) {
                output.WriteInt32(1, Id);
            }
            if (HasHeros) {
                output.WriteString(2, Heros);
            }
        }

        public override PacketDistributed MergeFrom(pb::CodedInputStream input, PacketDistributed _res)
        {
            CSDispatchTaskStart res = (CSDispatchTaskStart) _res;
            while (true) {
                uint tag = input.ReadTag();
                switch (tag) {
                    case 0:
                        {
                            return res;
                        }
                    default:
                        {
                            input.SkipField(tag);
                            break;
                        }
                    case 8: {
                        // A repeated tag 8 overwrites the earlier id, so the last one read wins.
                        res.Id = input.ReadInt32 ();
                        break;
                    }
                    case 18: {
                        res.Heros = input.ReadString ();
                        break;
                    }
                }
            }
        }

        public override bool IsInitialized() {
            return true;
         }
    }
    #endregion
}
