/*
 * Checks ComboBoxHelper.GetSelectedIndexByText on a combo box filled with plain strings and on one
 * bound to a DataTable through DisplayMember. It expects the index of an exact, case-sensitive
 * text match and -1 when nothing matches.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace UFIDA.Retail.Utility.Tests
{
    public class ComboBoxHelperTests
    {
        [Fact]
        public void FindsTheIndexOfAnItemByItsText()
        {
            ComboBox items = new ComboBox();
            items.Items.AddRange(new object[] { "a", "b", "c" });
            Assert.Equal(1, ComboBoxHelper.GetSelectedIndexByText(items, "b"));
            Assert.Equal(-1, ComboBoxHelper.GetSelectedIndexByText(items, "B"));

            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(1, "x");
            // The null Name in the middle row must not stop the search, so y is still found at
            // index 2.
            table.Rows.Add(2, null);
            table.Rows.Add(3, "y");
            ComboBox bound = new ComboBox();
            bound.DataSource = table;
            bound.DisplayMember = "Name";
            Assert.Equal(2, ComboBoxHelper.GetSelectedIndexByText(bound, "y"));
            Assert.Equal(-1, ComboBoxHelper.GetSelectedIndexByText(bound, "z"));
        }
    }
}
