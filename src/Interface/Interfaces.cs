using System;
using System.Collections.Generic;
using OptionsMatrix.DataStruct;
using Puzzle.Predefine.Domains;
using Puzzle.Predefine.Interfaces.Services.Quote;

namespace OptionsMatrix.Interface
{
    /// <summary>
    /// The host services that a row of the matrix listens to.
    /// </summary>
    public interface IService
    {
        IQuoteService QuoteService { get; }
    }

    /// <summary>
    /// The window that a grid is shown in.
    /// </summary>
    public interface IViewParameter
    {
    }

    public interface IOptionInfo
    {
        string IV { get; set; }
    }

    public interface IRow
    {
        string Symbol { get; }
    }

    public interface IMatrixGrid : IDisposable
    {
        IList<DefaultColumn> Columns { get; }

        void InsertOrReplaceSymbolData(SymbolInfoBase symbolInfoBase, string symbol);

        void InsertOrReplaceSymbolData(IList<SymbolInfoBase> symbolInfos);
    }
}
