/*
 * Keeps one process-wide XML settings document and hands out fixed layout numbers for picture
 * placement. The document is loaded from cache.dat in the current directory, or from built-in
 * defaults if that load fails. Callers reach it through Get, read and write text nodes by XPath
 * with GetCacheValue and SetCacheValue, and persist edits with SaveCacheValues; edits stay in
 * memory until that save. Each layout getter picks its value by ratio, and returns 0 for any ratio
 * other than R16x9 and R4x3.
 */
using ATEM_presentation.Model;
using System;
using System.Xml;
namespace ATEM_presentation.Model
{
    class ConfigStore
    {
        /// <summary>
        /// Shared settings tree that every cache getter and setter works on; its contents outlast
        /// the process only through SaveCacheValues.
        /// </summary>
        private  XmlDocument cachedSettings;

        private static ConfigStore s_instance = null;
        private static object locker = new object();
        /// <summary>
        /// Guards writes and saves of cachedSettings. It is separate from locker, which only guards
        /// creation of the instance.
        /// </summary>
        private object xmlLocker = new object();
        /// <summary>
        /// Fallback tree used when cache.dat can't be loaded. Its element names are the XPath steps
        /// callers must use, spelled exactly as written, for example
        /// /Settings/Presentation/PresentaionModeAuto.
        /// </summary>
        private string defaultSettingsXML = @"<?xml version=""1.0""?>
              <Settings>
                    <IP>192.168.10.111</IP>
                    <Presentation>
                        <VideoTitleSource>4</VideoTitleSource>
                        <PresentationSource>3</PresentationSource>
                        <VideoSource>5</VideoSource>
                        <PresentationRatio>R16x9</PresentationRatio>
                        <PresentaionModeAuto>25</PresentaionModeAuto>
                        <FullscreenModeAuto>25</FullscreenModeAuto>
                        <FullScreenPresentation>25</FullScreenPresentation>
                    </Presentation>
              </Settings>";
        private ConfigStore()
        {
            try
            {
                cachedSettings = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by cache.dat are not
                // fetched during Load.
                cachedSettings.XmlResolver = null;
                cachedSettings.Load("cache.dat");
            }
            catch (Exception)
            {
                // Any load failure, such as a missing or malformed cache.dat, replaces the whole
                // tree with the defaults, so no partial file content is kept.
                cachedSettings.LoadXml(defaultSettingsXML);
            }
        }

        public static ConfigStore Get()
        {
            // Every call takes the lock, so two threads calling Get at once still build only one
            // instance.
            lock (locker)
            {
                if (s_instance == null)
                {
                    s_instance = new ConfigStore();
                }
                return s_instance;
            }
        }

        public double GetTopVideoMargin(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return ratio == PresentModel.PresentationRatio.R16x9 ? 3.15 : ratio == PresentModel.PresentationRatio.R4x3 ? 2.2 : 0;
        }

        /// <summary>
        /// Right and left positions mirror each other. For R16x9, GetRightVideoPos gives -6, or
        /// 15.5 with inverse, while GetLeftVideoPos gives -15.5, or 6 with inverse. Swapping sides
        /// therefore exchanges the pair and negates it.
        /// </summary>
        public double GetRightVideoPos(PresentModel.PresentationRatio ratio, bool blacked, bool inverse = false)
        {
            if (!inverse)
                return ratio == PresentModel.PresentationRatio.R16x9 ? -6 : ratio == PresentModel.PresentationRatio.R4x3 ? -3.5 : 0;
            else
                return ratio == PresentModel.PresentationRatio.R16x9 || ratio == PresentModel.PresentationRatio.R4x3 ? 15.5 : 0;
        }

        public double GetLeftVideoPos(PresentModel.PresentationRatio ratio, bool blacked, bool inverse = false)
        {
            if (!inverse)
                return ratio == PresentModel.PresentationRatio.R16x9 ? -15.5 : ratio == PresentModel.PresentationRatio.R4x3 ? -15.5 : 0;
            else
                return ratio == PresentModel.PresentationRatio.R16x9 ? 6 : ratio == PresentModel.PresentationRatio.R4x3 ? 3.5 : 0;
        }
        /// <summary>
        /// inverse only flips the sign; for example R4x3 gives 6.3, or -6.3 with inverse.
        /// </summary>
        public double GetFlyX(PresentModel.PresentationRatio ratio, bool blacked, bool inverse = false)
        {
            if (!inverse)
                return ratio == PresentModel.PresentationRatio.R16x9 ? 5.1 : ratio == PresentModel.PresentationRatio.R4x3 ? 6.3 : 0;
            else
                return ratio == PresentModel.PresentationRatio.R16x9 ? -5.1 : ratio == PresentModel.PresentationRatio.R4x3 ? -6.3 : 0;
        }

        public double GetFlyY(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return 0;
        }

        public double GetFlySizeX(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return ratio == PresentModel.PresentationRatio.R16x9 ? 0.65 : ratio == PresentModel.PresentationRatio.R4x3 ? 0.75 : 0;
        }

        public double GetFlySizeY(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return ratio == PresentModel.PresentationRatio.R16x9 ? 0.65 : ratio == PresentModel.PresentationRatio.R4x3 ? 0.75 : 0;
        }

        public double GetFlyMaskRight(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return ratio == PresentModel.PresentationRatio.R16x9 ? 0 : ratio == PresentModel.PresentationRatio.R4x3 ? 4 : 0;
        }

        public double GetFlyMaskLeft(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return ratio == PresentModel.PresentationRatio.R16x9 ? 0 : ratio == PresentModel.PresentationRatio.R4x3 ? 4 : 0;
        }

        public double GetFlyMaskTop(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return 0;
        }

        public double GetFlyMaskBottom(PresentModel.PresentationRatio ratio, bool blacked)
        {
            return 0;
        }

        public string GetCacheValue(string path)
        {
            // path must select an existing node. The result is the node's text with any child
            // markup stripped.
            return cachedSettings.SelectSingleNode(path).InnerText;
        }

        public void SetCacheValue(string path, string value)
        {
            lock (xmlLocker)
            {
                // Assigning InnerText replaces any child elements of the selected node with a
                // single text node.
                cachedSettings.SelectSingleNode(path).InnerText = value;
            }
        }

        public void SaveCacheValues()
        {
            lock (xmlLocker)
            {
                cachedSettings.Save("cache.dat");
            }
        }
    }
}
