/*
 * Kinds a field value can have; empty is the default, meaning unassigned.
 */
namespace brarenia.DocumentWorker.Config {
    public enum brareniaFieldType {
        empty,
        number,
        dateTime, // D
        currency,
        boolean,
        picture,
        strings,
    }
}
