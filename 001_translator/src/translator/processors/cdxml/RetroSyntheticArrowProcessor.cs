/*
 * Holds an empty class whose only member is a parameterless constructor.
 */
namespace translator.processors.cdxml {
    public class RetroSyntheticArrowProcessor {

        public RetroSyntheticArrowProcessor()
            : base() {
        }
    }
}
