/*
 * Stores an uploaded JPEG for a household as two resized JPEG files and flags the household as
 * having a photo. savephoto checks the size and extension and copies the upload to a temporary
 * file. It then runs ResizeImageAndUpload twice over that same stream (a 200x200 thumbnail, then
 * up to 1024 wide by 768 high), deletes the temporary file and reports the outcome as a code in
 * the given label. isinHOUSEHOLD guards the database update.
 */
using System;
using System.Linq;
using System.Web;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI.WebControls;

namespace telraria
{
    public class PhotoUploader
    {

        /// <summary>
        /// Shrinks the image to fit inside maxWidth by maxHeight, keeping its aspect ratio and
        /// never enlarging it, then saves it as a JPEG at the mapped path plus ".jpg". Any
        /// exception, such as a stream that is not an image, returns false. Example: 3000x2000 with
        /// a 1024 width limit gives ratio 2.93 and 1024x682, which already fits under 768.
        /// </summary>
        public Boolean ResizeImageAndUpload(System.IO.FileStream newFile, string folderPathAndFilenameNoExtension, double maxHeight, double maxWidth)
        {
        try
        {
            //Image objects
            float ratio;

            System.Drawing.Image source = System.Drawing.Image.FromStream(newFile);
            // retrieving the width and height (do this _before_ the resize)
            int targetWidth = source.Width;
            int targetHeight = source.Height;

            if (targetWidth > maxWidth)
            {
                ratio = (float)targetWidth / (float)maxWidth;
                targetWidth = (int)(targetWidth / ratio);
                targetHeight = (int)(targetHeight / ratio);
            }

            // This runs after the width step, so a tall picture can be scaled twice. For example,
            // 2000x3000 becomes 1024x1536, then ratio 2 gives 512x768. The int casts truncate.
            if (targetHeight > maxHeight)
            {
                ratio = (float)targetHeight / (float)maxHeight; // get ratio for scaling image
                targetHeight = (int)(targetHeight / ratio);
                targetWidth = (int)(targetWidth / ratio);
            }



            //Create the output image object
            Bitmap output = new Bitmap(targetWidth, targetHeight);
            Graphics g = Graphics.FromImage(output);
            SolidBrush canvasFill = new SolidBrush(System.Drawing.Color.White);

            //Draw the source to the output
            g.FillRectangle(canvasFill, 0, 0, output.Width, output.Height); //Clear
            g.DrawImage(source, 0, 0, output.Width, output.Height);

            //Dispose the objects, let the GC do its job.
            canvasFill.Dispose();
            g.Dispose();
            source.Dispose();

            //Finally, save the image
            output.Save(HttpContext.Current.Server.MapPath(folderPathAndFilenameNoExtension + ".jpg"), ImageFormat.Jpeg);
            output.Dispose();
            return true;
        }
        catch (Exception ex)
        {
            return false;
        }
  }

    /// <summary>
    /// Label codes: "1" means saved and household flagged; "0" an empty file; "-1" 3 MiB or more
    /// (any such file is also above 2 MiB); "-2" not .jpg/.jpeg or unreadable as an image. The
    /// label stays empty when the photos are saved but Id has no HOUSEHOLD row. Files for the same
    /// Id are overwritten.
    /// </summary>
    public void savephoto(System.Web.UI.WebControls.Label lblInfo_, System.Web.UI.WebControls.FileUpload fileUploader_, string Id)
    {
        //folder that contains the upload images
        const String UPLOAD_PATH = "~/Photos";
        String NAME_AND_PATH_TO_SAVE_TO = "~/Photos/" + Id;
        String NAME_AND_PATH_TO_SAVE_TO_THUMB = "~/Photos/" + Id + "_thumb";

        Boolean folderExists = System.IO.Directory.Exists(HttpContext.Current.Server.MapPath(UPLOAD_PATH));
        //if folder not exists, creates a new one

        if (!folderExists)
            System.IO.Directory.CreateDirectory(HttpContext.Current.Server.MapPath(UPLOAD_PATH));

        lblInfo_.Text = "";

        //checks in the user has selected a file
        if (fileUploader_.PostedFile != null)
        {
            //Store the posted file
            HttpPostedFile myFile = fileUploader_.PostedFile;

            //Get the file size
            int nFileLen = myFile.ContentLength;

            //check if the file size is between 0KB and 3072KB
            if ((nFileLen > 0) && (nFileLen < (1024 * 1024 * 3)))
            {
                //checking extention
                if (System.IO.Path.GetExtension(myFile.FileName).ToLower() == ".jpg" || System.IO.Path.GetExtension(myFile.FileName).ToLower() == ".jpeg")
                { //if it's .jpg or .jpeg it serves the purpose
                    //creates a byte type array with the size of uploaded file
                    byte[] myData = new byte[nFileLen];
                    //Get the uploaded image in the stream
                    myFile.InputStream.Read(myData, 0, nFileLen);
                    //closing the stream
                    myFile.InputStream.Dispose();

                    System.IO.FileStream newFile = new System.IO.FileStream(HttpContext.Current.Server.MapPath(NAME_AND_PATH_TO_SAVE_TO + "_temp.jpg"), System.IO.FileMode.Create);
                    newFile.Write(myData, 0, myData.Length);
                    //Upload thumb, each image read from the start of the temp file
                    newFile.Position = 0;
                    // Position is reset before each call because the write left it at the end, and
                    // Image.FromStream reads from the current position.
                    bool saved = ResizeImageAndUpload(newFile, NAME_AND_PATH_TO_SAVE_TO_THUMB, 200, 200);
                    //Upload Large photo
                    newFile.Position = 0;
                    // The large-image call is the left operand of &&, so it runs even if the
                    // thumbnail failed; saved is true only when both succeeded.
                    saved = ResizeImageAndUpload(newFile, NAME_AND_PATH_TO_SAVE_TO, 768, 1024) && saved;
                    
                    newFile.Close();
                    //Delete temp file
                    System.IO.File.Delete(HttpContext.Current.Server.MapPath(NAME_AND_PATH_TO_SAVE_TO + "_temp.jpg"));

                    //a file that cannot be read as an image is refused like any other non-jpg file
                    if (!saved)
                        lblInfo_.Text = "-2";
                    else if (isinHOUSEHOLD(Id)==true)
                    {
                        DataFenberaDataContext db = new DataFenberaDataContext();
                      HOUSEHOLD hh = (from x in db.HOUSEHOLDs
                                      where x.HHNumber == Id
                                      select x).First();
                            // PhotoPath holds the flag "1"; the file names come from Id alone.
                            hh.PhotoPath = "1";
                            db.SubmitChanges();
                            lblInfo_.Text = "1";
                    }                    
                    
                }
                else//error-file is not of image type
                    lblInfo_.Text = "-2";
            }
            else
                if (nFileLen == 0)
                lblInfo_.Text = "0";
            else
                if (nFileLen > (1024 * 1024 * 2))
                lblInfo_.Text = "-1";
        }
    }
    /// <summary>
    /// Any() becomes an existence query on the database, so no HOUSEHOLD row is loaded.
    /// </summary>
    private Boolean isinHOUSEHOLD(string tosearch)
    {
        DataFenberaDataContext db = new DataFenberaDataContext();

        bool ret = (from x in db.HOUSEHOLDs
                    where x.HHNumber == tosearch
                    select x).Any();

        return ret;
    }

    }
}
