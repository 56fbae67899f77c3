/*
 * A plain value pair holding a field's type and size, both kept as strings.
 */
namespace Welbeza.DataAccessLayer {
    public struct FieldInformation {
        public string FieldType;
        public string FieldSize;
    }
}
