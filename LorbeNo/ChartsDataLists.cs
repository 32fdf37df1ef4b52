/*
 * Stores chart values in one list in the order they were added. It also keeps separate lists of
 * column and row headers, which Add fills in first-seen order unless told not to. The indexers
 * find a cell by scanning the values for the first one whose column and row compare equal with ==,
 * and they read 0 when none does. Columns and Rows can be replaced wholesale, so they may list
 * headers that no value uses. They may also lack headers that values added with false do use.
 */
using System.Collections;
using System.Collections.Generic;

namespace LorbeNo
{
    /// <summary>
    /// 数据集合(按类和行存放的值)
    /// </summary>
    public class ChartsDataLists : IEnumerable<ChartsValue>
    {
        private List<ChartsColumn> columns;
        /// <summary>
        /// 类集合
        /// </summary>
        public List<ChartsColumn> Columns
        {
            get { return columns; }
            set { columns = value; }
        }
        private List<ChartsRow> rows;
        /// <summary>
        /// 行集合
        /// </summary>
        public List<ChartsRow> Rows
        {
            get { return rows; }
            set { rows = value; }
        }
        private List<ChartsValue> values;
        /// <summary>
        /// 值集合(按添加顺序)
        /// </summary>
        public List<ChartsValue> Values
        {
            get { return values; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ChartsDataLists()
        {
            columns = new List<ChartsColumn>();
            rows = new List<ChartsRow>();
            values = new List<ChartsValue>();
        }
        /// <summary>
        /// 添加值,并登记其中尚未有的类和行
        /// </summary>
        /// <param name="cv">值</param>
        public void Add(ChartsValue cv)
        {
            // Registering is the default, so after this call the value's column and row are both
            // in the current Columns and Rows.
            Add(cv, true);
        }
        /// <summary>
        /// 添加值
        /// </summary>
        /// <param name="cv">值</param>
        /// <param name="isAddColumnAndRow">是否把尚未有的类和行(按标题)加入Columns和Rows</param>
        public void Add(ChartsValue cv, bool isAddColumnAndRow)
        {
            // The value is appended even when a cell with the same column and row already exists;
            // the indexer then returns only the earlier one, while GetSum counts both.
            values.Add(cv);
            if (isAddColumnAndRow)
            {
                // Each check is a linear scan with ==, and a header equal to one already listed is
                // skipped, which keeps first-seen order: columns b, a, b end up as [b, a].
                if (!columns.Exists(delegate(ChartsColumn c) { return c == cv.Column; }))
                    columns.Add(cv.Column);
                if (!rows.Exists(delegate(ChartsRow r) { return r == cv.Row; }))
                    rows.Add(cv.Row);
            }
        }
        /// <summary>
        /// 所有值的和
        /// </summary>
        /// <returns>输出结果</returns>
        public double GetSum()
        {
            // An empty value list sums to 0.
            double sum = 0;
            foreach (ChartsValue cv in values)
                sum += cv.Value;
            return sum;
        }
        /// <summary>
        /// 按类和行(标题)取值,没有值的为0
        /// </summary>
        /// <param name="c">类</param>
        /// <param name="r">行</param>
        public double this[ChartsColumn c, ChartsRow r]
        {
            get
            {
                foreach (ChartsValue cv in values)
                {
                    if (cv.Column == c && cv.Row == r)
                        return cv.Value;
                }
                // A missing cell, including any lookup on an empty list, reads as 0 instead of
                // throwing.
                return 0;
            }
        }
        /// <summary>
        /// 按行和类(标题)取值,没有值的为0
        /// </summary>
        /// <param name="r">行</param>
        /// <param name="c">类</param>
        public double this[ChartsRow r, ChartsColumn c]
        {
            get { return this[c, r]; }
        }
        /// <summary>
        /// 按添加顺序枚举值
        /// </summary>
        public IEnumerator<ChartsValue> GetEnumerator()
        {
            return values.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
