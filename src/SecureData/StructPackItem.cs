/*
 * Holds one pack entry: a product category (default NONE), an item name and a quantity (default
 * 1), printable as one newline-terminated line.
 */
namespace SecureData
{
    public class StructPackItem
    {

        public string itemName;
        public eProductCategory categoryName = eProductCategory.NONE;
        public int quantity = 1;

        public StructPackItem()
        {
        }

        public override string ToString()
        {
            return string.Format("categoryName {0} itemName {1} quantity {2} \n" ,categoryName , itemName , quantity);
        }
    }
}
