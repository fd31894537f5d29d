/*
 * Code-behind for the matrix grid that turns mouse, key and spinner events into changes on the
 * bound cell objects. Cells whose values come from the model switch into edit mode on click.
 * Moving the mouse away or pressing Return switches them back. Simulated-quantity controls keep
 * their QuoteCell in Tag and change its IntValue by click, spin or typing. UserControl_Loaded
 * gives the list box's MatrixGridViewModel a reference back to this view and caches the template's
 * ScrollViewer in scrollViewer. The header and menu handlers limit the column context menu to
 * model columns and clear simulated positions through the module's static OrderService.
 */
using OptionsMatrix.DataStruct;
using OptionsMatrix.ViewModels;
using Puzzle.Interfaces.Infrastructure;
using Puzzle.Predefine.Domains.Services.Quote;
using Puzzle.Predefine.Models.Services.Quote;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using I4Framework;
using OptionsMatrix.Interface;

namespace OptionsMatrix.Views
{
    /// <summary>
    /// MatrixGridView.xaml 的交互逻辑
    /// </summary>
    public partial class MatrixGridView : UserControl
    {
        public ScrollViewer scrollViewer;
        public MatrixGridView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only cells with a Model value source enter edit mode. If a cell is already editing, the
        /// click is left unhandled so it reaches the editor inside. Every other QuoteEditCell click
        /// is swallowed, including clicks on cells that are not model-sourced.
        /// </summary>
        private void Border_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is QuoteEditCell quotationCell)
                {
                    if (quotationCell.ColumnValueSourceType == ColumnValueSourceTypeEnum.Model)
                    {
                        if (quotationCell.IsEdit) return;
                        quotationCell.IsEdit = true;
                    }

                    e.Handled = true;
                }
            }

        }

        private void Grid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary>
        /// Leaving the up-down control ends editing. This is one of the three exits, with
        /// spinner_simqty_MouseLeave and Return in textBox_simqty_PreviewKeyDown.
        /// </summary>
        private void IntegerUpDown_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is QuoteEditCell quotationCell)
                {
                    quotationCell.IsEdit = false;
                }
            }
        }

        /// <summary>
        /// Marking the request handled stops the scroll viewer from jumping to a child that gains
        /// focus, for example when a cell enters edit mode.
        /// </summary>
        private void ScrollViewer_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // The grid's own Tag names the column. "Call" drops the "PIV" item and any other value
            // drops "CIV", and only the first match is removed. Removal waits until after the loop
            // because changing the list while enumerating it would throw. Exceptions are caught
            // and ignored, so a null Tag or an ItemsSource that is not a List<Tuple<string,
            // object>> leaves the list unchanged.
            try
            {
                //去掉call列的putivol 和put列的callivol
                string col = this.Tag.ToString();
                var objControl = sender as ComboBox;
                var objSource = objControl.ItemsSource as List<Tuple<string, object>>;
                Tuple<string, object> objRemoveItem = null;
                foreach (Tuple<string, object> item in objControl.ItemsSource)
                {
                    if (item == null) continue;
                    if (col == "Call")
                    {
                        if (item.Item1 != "PIV") continue;
                        objRemoveItem = item;
                        break;
                    }
                    else
                    {
                        if (item.Item1 != "CIV") continue;
                        objRemoveItem = item;
                        break;
                    }
                }

                if (objRemoveItem != null)
                    objSource.Remove(objRemoveItem);
            }
            catch (Exception)
            {
            }
        }

        private void textBox_simqty_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The first click on an unfocused box only focuses it and selects the text. Later
            // clicks add one step: 100 for symbols starting with "TC.S.", otherwise 1. For
            // example, IntValue 5 on a "TC.S." symbol becomes 105. The event is always marked
            // handled so the click does not move the caret.
            try
            {
                var objControl = sender as TextBox;
                if (objControl.Tag is QuoteCell objSource)
                {
                    if (objControl.IsFocused)
                    {
                        if (objSource.Symbol.StartsWith("TC.S."))
                        {
                            objSource.IntValue += 100;
                        }
                        else
                            objSource.IntValue += 1;
                        objControl.Focus();
                        objControl.SelectAll();
                    }
                    else
                    {
                        objControl.Focus();
                        objControl.SelectAll();
                    }
                }
            }
            catch (Exception)
            {
            }
            e.Handled = true;
        }

        private void textBox_simqty_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var objControl = sender as TextBox;
                // Removing the context menu lets a right click act as the decrement, mirroring the
                // left-click increment with the same 100 or 1 step.
                objControl.ContextMenu = null;
                if (objControl.Tag is QuoteCell objSource)
                {
                    if (objControl.IsFocused)
                    {
                        if (objSource.Symbol.StartsWith("TC.S."))
                        {
                            objSource.IntValue -= 100;
                        }
                        else
                            objSource.IntValue -= 1;
                        objControl.Focus();
                        objControl.SelectAll();
                    }
                    else
                    {
                        objControl.Focus();
                        objControl.SelectAll();
                    }
                }
            }
            catch (Exception)
            {
            }
            e.Handled = true;
        }

        private void textBox_simqty_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                var objControl = sender as TextBox;
                if (objControl.Tag is QuoteCell objSource)
                {
                    // Text that does not parse sets the value to 0. That includes an empty box, a
                    // lone "-", or "1-2", which passes the input filter.
                    if (int.TryParse(objControl.Text, out int intValue))
                    {
                        objSource.IntValue = intValue;
                    }
                    else
                    {
                        objSource.IntValue = 0;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void spinner_simqty_Spin(object sender, SpinEventArgs e)
        {
            try
            {
                var objControl = sender as Spinner;
                if (objControl.Tag is QuoteCell objSource)
                {
                    // Increase steps up and any other direction steps down. The step is 100 for
                    // "TC.S." symbols and 1 otherwise, as in the click handlers.
                    if (e.Direction == SpinDirection.Increase)
                    {
                        if (objSource.Symbol.StartsWith("TC.S."))
                        {
                            objSource.IntValue += 100;
                        }
                        else
                            objSource.IntValue++;

                    }
                    else
                    {
                        if (objSource.Symbol.StartsWith("TC.S."))
                        {
                            objSource.IntValue -= 100;
                        }
                        else
                            objSource.IntValue--;

                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void textBox_simqty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !IsTextAllowed_Int(e.Text);
        }


        private static bool IsTextAllowed_Int(string text)
        {
            // Rejects any input containing a character other than a digit or '-'. A minus sign is
            // accepted at any position, and parsing in textBox_simqty_TextChanged handles badly
            // placed ones.
            Regex regex = new Regex("[^0-9-]+");
            return !regex.IsMatch(text);
        }

        private void spinner_simqty_MouseLeave(object sender, MouseEventArgs e)
        {
            if (sender is FrameworkElement element)
            {
                if (element.DataContext is QuoteEditCell quotationCell)
                {
                    quotationCell.IsEdit = false;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is read from the list box's DataContext, and its view field is
            // pointed at this control. The ScrollViewer is looked up by name in the list box
            // template and is only set if that template part exists.
            if (listBox.DataContext is MatrixGridViewModel objSource)
            {
                objSource.view = this;
            }
            if (listBox.Template.FindName("scrollViewer", listBox) is ScrollViewer view)
            {
                scrollViewer = view;
            }
        }

        private void menuItem_clearCPSimQty_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is MatrixGridViewModel objSource)
            {
                // Resets the simulated position to 0 only for rows whose symbol is in the shared
                // simulated-position dictionary with a nonzero quantity. Each reset is logged, and
                // rows with no symbol are skipped.
                foreach (IRow item in objSource.Rows)
                {
                    if (!string.IsNullOrEmpty(item.Symbol))
                    {
                        string quoteid = item.Symbol;
                        if (OptionsMatrixViewModel.dict_acc_sim_position.ContainsKey(quoteid) && OptionsMatrixViewModel.dict_acc_sim_position[quoteid].Quantity != 0)
                        {
                            OptionsMatrixModule.OrderService.SetSimPosition(quoteid, 0, null);
                            OptionsMatrixModule.Logger.Debug(this, "[menuItem_clearCPSimQty_Click] " + string.Format("SetSimPosition symbol={0} qty={1}", quoteid, 0));
                        }
                    }
                }
            }
        }

        private void titleTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var control = sender as TextBlock;
            // A left click opens the header's context menu only when the Tag text equals the Model
            // value's text. Together with the opening handler, this keeps the column menu limited
            // to model-sourced columns.
            if (control.Tag != null && control.Tag.ToString() == ColumnValueSourceTypeEnum.Model.GetText())
            {
                control.ContextMenu.IsOpen = true;
            }
        }

        private void titleTextBlock_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var control = sender as TextBlock;
            // Blocks the right-click menu for headers that have no Tag or are not model-sourced.
            if (control.Tag == null || control.Tag.ToString() != ColumnValueSourceTypeEnum.Model.GetText())
            {
                control.ContextMenu.IsOpen = false;
                e.Handled = true;
            }
        }

        private void textBox_simqty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return ends editing but is not marked handled, so the key still reaches the text
            // box.
            if (e.Key == Key.Return)
            {
                if (sender is FrameworkElement element)
                {
                    if (element.DataContext is QuoteEditCell quotationCell)
                    {
                        quotationCell.IsEdit = false;
                    }
                }
            }
        }
    }
}
