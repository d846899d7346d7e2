/*
 * Finds the index of the combo box entry whose display text equals a given string,
 * case-sensitively, returning the first match or -1. Unbound boxes are searched through Items by
 * ToString, and boxes bound to a DataTable through the rows' DisplayMember column; any other data
 * source gives -1.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace UFIDA.Retail.Utility
{
    public class ComboBoxHelper
    {
        /// <summary>
        /// 根据传入的显示内容选择项
        /// </summary>
        /// <param name="comboBox"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int GetSelectedIndexByText(ComboBox comboBox, string text)
        {
            //如果绑定数据源为空
            if (comboBox.DataSource == null)
            {
                for (int i = 0; i < comboBox.Items.Count; i++)
                {
                    if (comboBox.Items[i].ToString() == text)
                    {
                        return i;
                    }
                }
                return -1;
            }
            //如果绑定数据源为DataTable
            else if (comboBox.DataSource is DataTable)
            {
                DataTable dt = comboBox.DataSource as DataTable;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    //如果不为空值
                    if (!dt.Rows[i][comboBox.DisplayMember].Equals(DBNull.Value))
                    {
                        // Rows whose display cell is DBNull are skipped, so they never match, and
                        // the value returned is the row's index in the table.
                        string temp = dt.Rows[i][comboBox.DisplayMember].ToString();
                        if (temp == text)
                        {
                            return i;
                        }
                    }
                }
                return -1;
            }
            //临时解决DataSource带来的各种问题
            else {
                return -1;
            }
        }
    }
}
