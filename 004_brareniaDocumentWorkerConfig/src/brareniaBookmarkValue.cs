/*
 * Holds one bookmark's replacement value, with an image string and a field type that is either set
 * explicitly or derived from the inherited FieldType code.
 */
using cyravik.Contract.Common;

namespace brarenia.DocumentWorker.Config {
    public class brareniaBookmarkValue : dvObjectProperty {
        public string ValueImage { get; set; } = string.Empty;

        private brareniaFieldType brareniaFieldType;

        public brareniaFieldType BrareniaFieldType {
            get {
                // An explicit value wins, and empty (the field's default) means none was set. In
                // that case the code is mapped, for example "C" gives currency, and any unknown
                // code or null falls to strings.
                if (brareniaFieldType == brareniaFieldType.empty) {

                    switch (FieldType) {
                        case "S":
                            return brareniaFieldType.strings;
                        case "N":
                            return brareniaFieldType.number;
                        case "B":
                            return brareniaFieldType.boolean;
                        case "C":
                            return brareniaFieldType.currency;
                        case "D":
                            return brareniaFieldType.dateTime;
                        default:
                            return brareniaFieldType.strings;
                    }
                }
                else {
                    return brareniaFieldType;
                }
            }
            set {
                // Assigning empty brings back the code-derived type.
                brareniaFieldType = value;
            }
        }

    }
}
