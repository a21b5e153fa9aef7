/*
 * Each subclass describes one product line and sets BrancheStr in its constructor. The shared
 * defaults use that string to build the news URL, training path and ToString. The welcome screen
 * calls InitPageMain so each subclass can configure which of its pages and controls appear. VIEWER
 * is a wrapper that holds a second Branche created from the rest of its branch string, and
 * combines its own module with that inner branch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace cadUIDotNet.Settings
{
    public abstract class Branche
    {
        /// <summary>
        /// This key is set by each constructor and appears in URLs, paths and ToString, so every
        /// subclass must assign it.
        /// </summary>
        protected String BrancheStr;

        public abstract void InitPageMain(FormWelcomeScreen form);
        public abstract Bitmap GetLogo();
        public abstract string GetDefaultNewsUrl(string language);
        public abstract string GetBranchePath();

        public virtual String GetNewsUrl(string language, bool useTestPage)
        {
            // Builds base, language and BrancheStr joined by "/". An empty or null language falls
            // back to "en", so branch "ar" gives "<base>/en/ar".
            return "" + (useTestPage ? Properties.Resources.URL_newsTest : Properties.Resources.URL_newsBase) + "/" + (string.IsNullOrEmpty(language) ? "en" : language) + "/" + BrancheStr;
        }

        public virtual string GetDefaultNewsPageImage(string path, string version)
        {
            return "file://" + path + "\\" + version + "\\cad\\glob\\dflt\\" + "welcome_screen_default.png";
        }

        public virtual string GetTrainingPath(string path, string version, String language)
        {
            // The language is used as given here, with no "en" fallback, unlike GetNewsUrl.
            return "" + path + "\\" + version + "\\doc\\" + language + "\\training\\" + BrancheStr + "\\";
        }

        public virtual string GetSecondTrainingPath(string language, string area)
        {
            return language + "_" + area + "\\";
        }

        /// <summary>
        /// By default no custom help is used, and outHelpPath is left unchanged.
        /// </summary>
        public virtual bool UseCustomHelp(String path, String version, ref String outHelpPath)
        {
            return false;
        }

        public override string ToString()
        {
            return BrancheStr;
        }

        /// <summary>
        /// Among the classes shown, only VIEWER assigns this. For the other subclasses it stays
        /// null.
        /// </summary>
        protected String Module { get; set; }
    }

    public class AR : Branche
    {
        public AR()
        {
            BrancheStr = "ar";
        }

        public override void InitPageMain(FormWelcomeScreen form)
        {
            form.SetHotline(Properties.Resources.URL_hotline);
            form.InitPageRecentlyUsedFiles(true);
            form.InitPageTemplate();
            form.InitPageCourses("CAD#11400#Kurseinheiten", true);
            form.InitPageUpdate();
            form.SetNewsBrowser(true);
            form.CenterBackgroundImage(true);
        }

        public override Bitmap GetLogo()
        {
            return Properties.Resources.EliteCAD_logo;
        }

        public override string GetDefaultNewsUrl(string language)
        {
            // The resource is a format string, and the language fills its first placeholder.
            return String.Format(Properties.Resources.URL_InfoAR, language);
        }

        public override string GetBranchePath()
        {
            return BrancheStr;
        }
    }

    public class ME : Branche
    {
        public ME()
        {
            BrancheStr = "me";
        }

        public override void InitPageMain(FormWelcomeScreen form)
        {
            form.InitPageRecentlyUsedFiles(true);
            form.InitPageCourses("CAD#11400#Kurseinheiten", true);
            form.SetProjectControlsVisible(false);
            form.SetHotline(Properties.Resources.URL_hotline);
            form.InitPageUpdate();
            form.SetNewsBrowser(true);
            form.CenterBackgroundImage(true);
        }

        public override Bitmap GetLogo()
        {
            return Properties.Resources.EliteCAD_ME_logo;
        }

        public override string GetDefaultNewsUrl(string language)
        {
            return String.Format(Properties.Resources.URL_InfoME, language);
        }

        public override string GetBranchePath()
        {
            return BrancheStr;
        }
    }

    public class B2C : Branche
    {
        public B2C()
        {
            BrancheStr = "b2c";
        }

        public override void InitPageMain(FormWelcomeScreen form)
        {
            form.InitPageRecentlyUsedFiles(false);
            form.SetProjectControlsVisible(false);
            form.SetHotline(Properties.Resources.URL_hotline);
            form.InitPageCourses("CAD#11487#Dokumentation", true);
            form.SetHeaderText("BIM#242#Willkommen bei BIM2COST!");
            form.SetInnovationsVisible(false);
            form.InitPageUpdate();
            form.SetNewsBrowser(true);
            form.CenterBackgroundImage(true);
        }

        public override Bitmap GetLogo()
        {
            return Properties.Resources.EliteCAD_B2C_logo;
        }

        public override string GetDefaultNewsUrl(string language)
        {
            return String.Format(Properties.Resources.URL_InfoB2C, language);
        }

        public override string GetBranchePath()
        {
            return BrancheStr;
        }

        public override string GetTrainingPath(string path, string version, string language)
        {
            // This replaces the default training folder and does not use BrancheStr.
            return "" + path + "\\" + version + "\\doc\\" + language + "\\gbr\\arcalc\\";
        }
    }

    public class VIEWER : Branche
    {
        /// <summary>
        /// The incoming string must begin with the 6-character viewer prefix, which is cut off, for
        /// example "viewerar" becomes "ar". A string shorter than 6 characters makes Remove throw.
        /// </summary>
        public VIEWER(String branche, String module)
        {
            BrancheStr = "viewer";
            Module = module;

            branche = branche.Remove(0, BrancheStr.Length);
            Sub = BrancheFactory.GetBranche(branche, Module);
        }

        public override void InitPageMain(FormWelcomeScreen form)
        {
            form.InitPageRecentlyUsedFiles(true);
            // Course pages are shown only for the style module.
            if (Module == "style")
                form.InitPageCourses("CAD#11400#Kurseinheiten", true);
            form.SetProjectControlsVisible(false);
            form.SetSampleFilesVisible(true);
            form.SetHotline(Properties.Resources.URL_hotline);
            form.InitPageUpdate();
            form.SetNewsBrowser(true);
            form.CenterBackgroundImage(true);
            form.SetInnovationsVisible(false);
        }

        public override Bitmap GetLogo()
        {
            // Each known module has its own logo resource, and any other module, including null,
            // gets the last one.
            if (Module == "free")
                return Properties.Resources.ELITECAD_FreeViewer;
            if (Module == "style")
                return Properties.Resources.ELITECAD_StyleViewer;
            if (Module == "bim")
                return Properties.Resources.ELITECAD_BimViewer;
            return Properties.Resources.ELITECAD_ProViewer;
        }

        public override String GetNewsUrl(string language, bool useTestPage)
        {            
            // The segment is "viewer" plus the inner branch key, followed by the module, for
            // example "<base>/en/viewerar/free".
            return "" + (useTestPage ? Properties.Resources.URL_newsTest : Properties.Resources.URL_newsBase) + "/" + (string.IsNullOrEmpty(language) ? "en" : language) + "/" + ("viewer" + Sub.ToString()) + "/" + Module ;
        }

        public override string GetDefaultNewsUrl(string language)
        {
            // The default news page comes from the inner branch, not from the viewer itself.
            return Sub.GetDefaultNewsUrl(language);
        }

        public override string GetBranchePath()
        {
            return BrancheStr;
        }

        public override string GetSecondTrainingPath(string language, string area)
        {
            // The language and area arguments are ignored, and only the module folder is returned.
            return Module + "\\";
        }

        private Branche Sub { get; set; }
    }
}
