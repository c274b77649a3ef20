/*
 * Mutable value type pairing two long fields; default instances leave both zero.
 */
namespace SixEngine.Utility.Verifier
{
    internal struct Struct
    {
        public long Id;

        public long Validation;

        public Struct(long id, long validation)
        {
            Id = id;
            Validation = validation;
        }
    }
}
