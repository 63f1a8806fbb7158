/*
 * A yes/no question control: tapping the yes or no button sets the two-way bindable Answer to true
 * or false. The buttons' visual states are recomputed whenever Answer or IsEnabled changes and
 * whenever either button is released. The constructor subscribes four button handlers, and
 * Destroy, from Prism's IDestructible, removes them.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Navigation;


namespace RenteVan.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QuestionButtonView : ContentView, IDestructible
    {
            // プロパティ定義-----------------------------------
            // 回答結果
            public static BindableProperty AnswerProperty = BindableProperty.Create(nameof(Answer), typeof(bool?), typeof(QuestionButtonView), null, BindingMode.TwoWay, null, null, null);
            /// <summary>
            /// Null means unanswered and is the default; the two-way binding sends each click's
            /// value back to the bound source.
            /// </summary>
            public bool? Answer
            {
                get => (bool?)GetValue(AnswerProperty);
                set => SetValue(AnswerProperty, value);
            }

            // ファンクション群-------------------------------
            // コンストラクタ
            public QuestionButtonView()
            {
                InitializeComponent();
                this.YesButton.Clicked += YesButton_Clicked;
                this.NoButton.Clicked += NoButton_Clicked;
                // Re-applying state on release keeps the buttons showing the answer after a press,
                // even when a click sets the same value again and so raises no property change.
                YesButton.Released += YesButton_Released;
                NoButton.Released += NoButton_Released;
            }

            // 「はい」ボタンクリック
            private void YesButton_Clicked(object sender, EventArgs e)
            {
                this.Answer = true;
            }

            // 「いいえ」ボタンクリック
            private void NoButton_Clicked(object sender, EventArgs e)
            {
                this.Answer = false;
            }

            // 「はい」ボタンが離された
            private void YesButton_Released(object sender, EventArgs e)
            {
                ChangeState();
            }

            // 「いいえ」ボタンが離された
            private void NoButton_Released(object sender, EventArgs e)
            {
                ChangeState();
            }

            // 表示を更新
            private void ChangeState()
            {
                // A disabled control shows "Disable" on both buttons whatever Answer holds. When
                // enabled, true gives Yes "Actived" and No "Inactived", false gives the reverse,
                // and null gives both "Normal".
                if(this.IsEnabled)
                {
                    switch(Answer)
                    {
                        case true:
                            VisualStateManager.GoToState(this.YesButton, "Actived");
                            VisualStateManager.GoToState(this.NoButton, "Inactived");
                            break;
                        case false:
                            VisualStateManager.GoToState(this.YesButton, "Inactived");
                            VisualStateManager.GoToState(this.NoButton, "Actived");
                            break;
                        case null:
                            VisualStateManager.GoToState(this.YesButton, "Normal");
                            VisualStateManager.GoToState(this.NoButton, "Normal");
                            break;
                    }
                }
                else
                {
                    VisualStateManager.GoToState(this.YesButton, "Disable");
                    VisualStateManager.GoToState(this.NoButton, "Disable");
                }
            }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // This also catches Answer values set through the binding, so the buttons follow
            // changes made outside the control, not only clicks.
            if (propertyName == AnswerProperty.PropertyName)
            {
                ChangeState();
            }
            else if(propertyName == "IsEnabled")
            {
                ChangeState();
            }
        }

        /// <summary>
        /// This must mirror the constructor's four subscriptions one for one.
        /// </summary>
        public void Destroy()
        {
            this.YesButton.Clicked -= YesButton_Clicked;
            this.NoButton.Clicked -= NoButton_Clicked;
            YesButton.Released -= YesButton_Released;
            NoButton.Released -= NoButton_Released;
        }

    }
}
