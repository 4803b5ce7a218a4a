/*
 * Holds one text replacement value. Its field type is either set explicitly or derived from the
 * inherited FieldType code, using the same mapping as the bookmark value.
 */
using cyravik.Contract.Common;
namespace brarenia.DocumentWorker.Config{
    public class brareniaTextValues : dvObjectProperty {

        private brareniaFieldType brareniaFieldType;

        public brareniaFieldType BrareniaFieldType {
            get {
                // While unset, codes S, N, B, C and D map to strings, number, boolean, currency
                // and dateTime. Any other code, null included, gives strings, so picture can only
                // be assigned.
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
                brareniaFieldType = value;
            }
        }

    }
}
