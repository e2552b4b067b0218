/*
 * Adapts a parameterless Action to WPF's ICommand so views can bind to it; the command can always
 * execute and ignores the command parameter.
 */
using System;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// 实现支持WPF命令绑定的接口
    /// </summary>
    public class MyCommand : System.Windows.Input.ICommand
    {
        private Action _action;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="action"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MyCommand(Action action)
        {
            // The action is stored as given and runs on every Execute.
            _action = action;
        }

        /// <summary>
        /// 可执行状态改变触发事件（命令始终可执行，不需要通知）
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are discarded on add and remove, so no CanExecute change is ever raised.
            add { }
            remove { }
        }

        /// <summary>
        /// 获得是否可执行该命令
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanExecute(object parameter) => true;

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="parameter"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Execute(object parameter)
        {
            // A null action makes Execute do nothing instead of throwing.
            if (_action != null)
            {
                _action.Invoke();
            }
        }



    }
}
