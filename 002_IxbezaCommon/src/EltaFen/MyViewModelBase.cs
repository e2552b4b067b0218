using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace EltaFen
{
    /// <summary>
    /// viewmodel 的父类，通过重写方法实现数据绑定到UI
    /// </summary>
    public class MyViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 执行通知事件 告诉UI  某个绑定的属性发生了改变 需要更新了
        /// </summary>
        /// <param name="propertyName"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event is null, so it is only raised when something is
            // attached. CallerMemberName fills in the calling property's name.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
