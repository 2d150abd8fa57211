/*
 * A WPF control exposing a VideoModel and a selection flag as dependency properties, styled by a
 * default style keyed to its own type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ATEM_presentation.Controls
{
    public class VideoModelControl : Control
    {
        /// <summary>
        /// The default VideoModel is a single instance created when the property is registered, so
        /// every control left at its default shares that one object.
        /// </summary>
        public static readonly DependencyProperty VideoProperty = DependencyProperty.Register("Video", typeof(Model.VideoModel), typeof(VideoModelControl), new PropertyMetadata(new Model.VideoModel()));
        public Model.VideoModel Video
        {
            get { return (Model.VideoModel)GetValue(VideoProperty); }
            set { SetValue(VideoProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(VideoModelControl), new PropertyMetadata(false));
        public Boolean IsSelected
        {
            get { return (Boolean)GetValue(IsSelectedProperty); }
            // Bindings and styles set the value through SetValue without calling this setter, so
            // Video.IsSelected follows only assignments made in code.
            set { SetValue(IsSelectedProperty,value); Video.IsSelected = value;}
        }

        static VideoModelControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VideoModelControl), new FrameworkPropertyMetadata(typeof(VideoModelControl)));
        }
    }
}
