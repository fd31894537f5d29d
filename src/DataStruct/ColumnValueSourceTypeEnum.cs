using Puzzle.Predefine.Helper;

namespace OptionsMatrix.DataStruct
{
    /// <summary>
    /// The source of the figures in a column.
    /// </summary>
    public enum ColumnValueSourceTypeEnum
    {
        Last,
        Impliedvolatility,
        STD,
        Model,
        Position,
        MidPrice,
        Delta
    }

    public static class ColumnValueSourceTypeEnumText
    {
        // Default header texts in the order of the enum; MatrixGridView compares headers with Model's.
        private static readonly string[] m_arrDefaultTexts = { "最新价", "隐含波动率", "STD", "虚拟仓", "持仓", "中间价", "Delta" };

        public static string GetText(this ColumnValueSourceTypeEnum columnValueSourceType) =>
            ("OptionsMatrix.DataStruct.ColumnValueSourceTypeEnum." + columnValueSourceType).GetResource(m_arrDefaultTexts[(int)columnValueSourceType]);
    }
}
