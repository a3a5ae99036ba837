/*
 * Builds a compensation evaluation PDF for one claimant ID and returns the name of the file it
 * wrote. It reads household and claimant details, additional information, fields with their crops,
 * and trees through separate LINQ to SQL data contexts, then lays them out as iTextSharp tables
 * under underlined section headings. Field crop totals and tree net amounts are added up into a
 * grand total, followed by signature lines and a French consent statement. The queries are
 * deferred, so every foreach, Count() or First() on them runs a fresh database query.
 * HttpContext.Current must be available, because the output folder, logo and photos are all found
 * with Server.MapPath.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.IO;
using System.Security.Principal;

namespace telraria
{
    public partial class Master
    {
        /// <summary>
        /// Returns only the bare file name, such as "&lt;id&gt;_F&lt;random&gt;.pdf", and not the
        /// full path, so a caller that needs the file must combine it with the same PDFs folder. An
        /// ID that would place the file outside that folder raises ArgumentException before
        /// anything is written.
        /// </summary>
        public string Createpdf(string theId)
        {
            //load data from db
            //household details
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            // Cross join of claimers and households, filtered on the ID and a matching HHNumber.
            // The query is enumerated once for GENERAL INFORMATION and again for HOUSEHOLD
            // DETAILS, so it runs twice. If no row matches, both sections keep their headings but
            // have no tables. Several matching rows each produce their own tables.
            var hhinfo = from person in dbclaimer.HHCLAIMERs
                         from hh in dbclaimer.HOUSEHOLDs
                         where person.IDnumber == theId && person.HHNumber == hh.HHNumber
                         select new
                         {
                             HHNumber = hh.HHNumber,
                             village = hh.Village,
                             HHhead = hh.HHhead,
                             thedate = hh.InterviewDate,
                             photo = hh.PhotoPath,
                             person = person.HHFirstName,
                             first = person.HHFirstName,
                             mid = person.HHMiddleName,
                             fam = person.HHFamName,
                             id = person.IDnumber,
                             interviewer = person.Interviewer,
                             sup = person.Supervised,
                             chief = person.Chiefed
                         };

            //additional info
            DataFenberaDataContext db = new DataFenberaDataContext();
            // Deferred query: the Count() and the repeated First() calls below, and the foreach,
            // each send their own query to the database.
            var addi = from add in db.FURTHER_INFOs where add.IDnumber == theId select new { unresearched = add.FTunresearched, location = add.Location, RespComm = add.RespComm, Fieldcomm = add.FieldComm };

            //Fields
            DataFenberaDataContext db2 = new DataFenberaDataContext();
            // Enumerated in the FIELDS loop and again by Count() before the grand total. The crop
            // lookups inside that loop reuse db2.
            var fields = from thefield in db2.COMP_FIELDs where thefield.IDnumber == theId select new { Ownership = thefield.Ownership, Dimension = thefield.Dimension, Cultiv = thefield.Cultiv, ProjectTask = thefield.ProjectTask, FieldCode = thefield.FieldCode };

            //Trees
            DataFenberaDataContext db3 = new DataFenberaDataContext();
            var trees = from thetree in db3.COMP_TREEs
                        where thetree.IDnumber == theId
                        select new
                        {
                            Treename = thetree.Tree,
                            Number = thetree.Number,
                            ProjectTask = thetree.ProjectTask
                        };

            // A relative virtual path, so MapPath resolves "PDFs" against the directory of the
            // page handling the current request.
            String path = HttpContext.Current.Server.MapPath("PDFs"); //Path


            //Create document
            Document doc = new Document();
            Random rnd = new Random();
            // Next(0, 999999999) gives a value from 0 to 999999998. Two calls that draw the same
            // number for the same ID write to the same name, and FileMode.Create then overwrites
            // the earlier file.
            String spdf = rnd.Next(0, 999999999) + "";
            String filename = theId + "_F" + spdf + ".pdf";
            // The trailing separator stops the prefix test from accepting a sibling folder whose
            // name only starts with the same text, for example "PDFs2" next to "PDFs".
            String baseDir = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            String fullPath = Path.GetFullPath(Path.Combine(path, filename));
            // GetFullPath collapses any ".." segments that theId brings into the name, so a
            // resolved path that no longer lies under the PDFs folder is rejected here, before any
            // file is created.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid id number.", "theId");
            }
            try
            {

                // The FileStream is passed straight to the writer. It is released through the
                // writer when doc.Close() runs in the finally block.
                PdfWriter writer = PdfWriter.GetInstance(doc, new FileStream(fullPath, FileMode.Create));

                // The document has to be opened before any Add call, or iTextSharp rejects the
                // content.
                doc.Open();

                //custom fonts
                var boldFont = new Font(Font.UNDEFINED, 12, 1);
                var italicFont = new Font(Font.UNDEFINED, 12, 2);



                //heading

                //logo
                iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/fenbera.jpg"));
                // Forces the logo to 100 by 44 points whatever the image's own proportions are.
                jpg.ScaleAbsolute(100f, 44f);
                jpg.Alignment = Element.ALIGN_CENTER;
                doc.Add(jpg);

                Paragraph par1 = new Paragraph("COMPENSATION EVALUATION FORM\nFORMULAIRE DE COMPENSATION", boldFont);
                par1.Alignment = Element.ALIGN_CENTER;
                doc.Add(par1);


                doc.Add(new Paragraph("\n"));
                Chunk c = new Chunk("GENERAL INFORMATION", boldFont);
                // Underline 1 point thick, drawn 1.5 points below the baseline.
                c.SetUnderline(1, -1.5f);
                Phrase p = new Phrase(c);

                Paragraph para = new Paragraph();
                para.SpacingAfter = 5;
                para.Add(p);
                doc.Add(para);

                //main table
                foreach (var i in hhinfo)
                {
                    //general info
                    PdfPTable ptGeneralInfo = new PdfPTable(2);
                    // A 4:1 ratio gives the claimant details 80% of the row and the photo 20%.
                    float[] widthsgi = new float[] { 4f, 1f };
                    ptGeneralInfo.SetWidths(widthsgi);
                    ptGeneralInfo.WidthPercentage = 100;
                    // DefaultCell settings only apply to cells created by AddCell from text or a
                    // table. The explicit PdfPCell objects added below keep their default borders.
                    ptGeneralInfo.DefaultCell.Border = 0;

                    //cell within the table
                    //----------------------
                    PdfPTable temptable = new PdfPTable(2);
                    temptable.DefaultCell.Border = 0;

                    temptable.AddCell("First Name");
                    temptable.AddCell(i.first);
                    temptable.AddCell("Middle name");
                    temptable.AddCell(i.mid);
                    temptable.AddCell("Family name");
                    temptable.AddCell(i.fam);
                    temptable.AddCell("Id Number");
                    temptable.AddCell(i.id);
                    temptable.AddCell("Interviewer");
                    temptable.AddCell(i.interviewer);
                    temptable.AddCell("Verified by Fieldwork Supervisor");
                    // Convert.ToBoolean turns a null flag into false, so a missing verification is
                    // printed the same way as a negative one.
                    temptable.AddCell(boolvalue(Convert.ToBoolean(i.sup)));
                    temptable.AddCell("Verified by Chef de village/Camp");
                    temptable.AddCell(boolvalue(Convert.ToBoolean(i.chief)));
                    PdfPCell cell = new PdfPCell(temptable);
                    cell.Padding = 0;
                    ptGeneralInfo.AddCell(cell);


                    //picture
                    PdfPCell cellpic = new PdfPCell(new Phrase("bottom"));
                    // A PhotoPath of exactly "1" marks an existing photo. The thumbnail is then
                    // loaded from ~/Photos/<HHNumber>_thumb.jpg, and GetInstance throws if that
                    // file is missing.
                    if (i.photo == "1")
                    {
                        iTextSharp.text.Image plot = iTextSharp.text.Image.GetInstance(HttpContext.Current.Server.MapPath("~/Photos/" + i.HHNumber + "_thumb.jpg"));
                        plot.Alignment = Element.ALIGN_CENTER;
                        cellpic.AddElement(plot);
                    }
                    else
                    {
                        Paragraph defaultpic = new Paragraph("PHOTO");
                        defaultpic.Alignment = Element.ALIGN_CENTER;
                        cellpic.AddElement(defaultpic);
                    }
                    ptGeneralInfo.AddCell(cellpic);
                    doc.Add(ptGeneralInfo);
                }

                //household
                doc.Add(new Paragraph("\n"));

                Chunk c3 = new Chunk("HOUSEHOLD DETAILS", boldFont);
                c3.SetUnderline(1, -1.5f);
                Phrase p3 = new Phrase(c3);

                Paragraph para2 = new Paragraph();
                para2.SpacingAfter = 5;
                para2.Add(p3);

                doc.Add(para2);

                //main table
                foreach (var i in hhinfo)
                {
                    //main table
                    PdfPTable ptHH = new PdfPTable(1);
                    ptHH.HorizontalAlignment = 0;
                    //secondary hh table
                    PdfPTable temptable2 = new PdfPTable(2);
                    temptable2.DefaultCell.Border = 0;
                    // A null interview date converts to DateTime.MinValue. The "MMMM" month name
                    // below follows the culture of the current thread.
                    DateTime dt = Convert.ToDateTime(i.thedate);

                    temptable2.AddCell("Village");
                    temptable2.AddCell(i.village);
                    temptable2.AddCell("HH number");
                    temptable2.AddCell(i.HHNumber);
                    temptable2.AddCell("Name of Household head");
                    temptable2.AddCell(i.HHhead);
                    temptable2.AddCell("Interview date");
                    temptable2.AddCell(dt.ToString("MMMM dd, yyyy"));

                    ptHH.AddCell(temptable2);

                    doc.Add(ptHH);
                }

                doc.Add(new Paragraph("\n"));

                //additional information
                if (addi.Count() > 0)
                {
                    // Only the first record decides whether the section appears: it shows if that
                    // record is flagged unresearched or has any non-empty text. The loop then
                    // prints every record, whatever its contents.
                    if (addi.First().unresearched != false || addi.First().location != "" || addi.First().RespComm != "" || addi.First().Fieldcomm != "")
                    {
                        Chunk c2 = new Chunk("ADDITIONAL INFORMATION", boldFont);
                        c2.SetUnderline(1, -1.5f);
                        Phrase p2 = new Phrase(c2);

                        Paragraph para3 = new Paragraph();
                        para3.SpacingAfter = 5;
                        para3.Add(p2);

                        doc.Add(para3);
                        foreach (var ai in addi)
                        {

                            //main table
                            PdfPTable ptHH = new PdfPTable(1);
                            ptHH.HorizontalAlignment = 0;
                            //secondary additional table
                            PdfPTable aitable = new PdfPTable(2);
                            aitable.DefaultCell.Border = 0;

                            aitable.AddCell("Other Fields/Trees Unresearched?");
                            aitable.AddCell(boolvalue(Convert.ToBoolean(ai.unresearched)));
                            aitable.AddCell("Location");
                            aitable.AddCell(ai.location);
                            aitable.AddCell("Respondant Comments");
                            aitable.AddCell(ai.RespComm);
                            aitable.AddCell("Fieldworker Comments");
                            aitable.AddCell(ai.Fieldcomm);

                            ptHH.AddCell(aitable);

                            doc.Add(ptHH);
                        }
                        doc.Add(new Paragraph("\n"));
                    }
                }

                double Fieldstotal = 0;
                // Whether the FIELDS heading and table are drawn depends on hasFields(theId, ""),
                // not on the fields query itself.
                if (hasFields(theId, ""))
                {
                    Chunk c5 = new Chunk("FIELDS", boldFont);
                    c5.SetUnderline(1, -1.5f);
                    Phrase p5 = new Phrase(c5);

                    Paragraph para4 = new Paragraph();
                    para4.SpacingAfter = 5;
                    para4.Add(p5);

                    doc.Add(para4);

                    //the container table
                    PdfPTable ptFields = new PdfPTable(5);
                    ptFields.HorizontalAlignment = 0;
                    ptFields.WidthPercentage = 100;

                    // Numbers fields in the order the query returns them: "Field 1", "Field 2",
                    // and so on.
                    int num = 0;
                    foreach (var i in fields)
                    {
                        num++;

                        string projtaskfield = i.ProjectTask;
                        // A null or empty project/task is printed as "None".
                        if (projtaskfield == "" || projtaskfield == null)
                        {
                            projtaskfield = "None";
                        }

                        ptFields.AddCell(new Phrase("Field " + num, boldFont));
                        ptFields.AddCell(new Phrase("Affecting Project/Task: " + projtaskfield, boldFont));
                        ptFields.AddCell(new Phrase("Ownership: " + i.Ownership, boldFont));
                        ptFields.AddCell(new Phrase("Dimension: " + i.Dimension + "m2.", boldFont));
                        ptFields.AddCell(new Phrase("Cultiv. last 12 months: " + boolvalue(Convert.ToBoolean(i.Cultiv)), boldFont));

                        // Runs one crop query per field, keyed on FieldCode.
                        var crops = from thecrop in db2.COMP_CROPs where thecrop.FieldCode == i.FieldCode select new { cr = thecrop.Crop };

                        //do stuff to crops
                        PdfPTable ctable = new PdfPTable(3);
                        // Alignment 1 centres the nested crop table inside its cell.
                        ctable.HorizontalAlignment = 1;

                        ctable.AddCell(new Phrase("Crop Type", boldFont));
                        ctable.AddCell(new Phrase("Unit Price", boldFont));
                        ctable.AddCell(new Phrase("Total", boldFont));
                        foreach (var crop in crops)
                        {
                            // Each crop's value is the field's full Dimension times the unit
                            // price. For example, a 250 m2 field with a price of 40 adds 10000 to
                            // Fieldstotal, and a second crop on the same field adds its own
                            // full-area amount.
                            int cropprice = Convert.ToInt32(getCropPrice(crop.cr));
                            double total = i.Dimension * cropprice;

                            Fieldstotal = Fieldstotal + total;
                            ctable.AddCell(crop.cr);
                            ctable.AddCell(cropprice + "FC");
                            ctable.AddCell(total + "FC");
                        }

                        PdfPCell cropCell = new PdfPCell();
                        // Spanning all five columns puts the crop table on its own row under that
                        // field's five header cells.
                        cropCell.Colspan = 5;
                        cropCell.AddElement(ctable);

                        ptFields.AddCell(cropCell);

                    }
                    //total of all fields
                    PdfPCell totCell = new PdfPCell(new Phrase("Field(s) Total: " + Fieldstotal + "FC"));
                    totCell.Colspan = 5;
                    totCell.HorizontalAlignment = 1;
                    ptFields.AddCell(totCell);

                    doc.Add(ptFields);

                    doc.Add(new Paragraph("\n"));

                }

                double Treestotal = 0;
                if (hasTrees(theId, ""))
                {
                    Chunk c6 = new Chunk("TREES", boldFont);
                    c6.SetUnderline(1, -1.5f);
                    Phrase p6 = new Phrase(c6);

                    Paragraph para5 = new Paragraph();
                    para5.SpacingAfter = 5;
                    para5.Add(p6);

                    doc.Add(para5);

                    //the container table
                    PdfPTable ptTrees = new PdfPTable(7);
                    ptTrees.HorizontalAlignment = 0;
                    ptTrees.WidthPercentage = 100;

                    int num = 0;


                    // Seven header cells fill the first row of the seven-column table exactly, so
                    // every tree row that follows lines up with them.
                    ptTrees.AddCell(new Phrase("Tree", boldFont));
                    ptTrees.AddCell(new Phrase("Affecting Project/Task", boldFont));
                    ptTrees.AddCell(new Phrase("No. of trees", boldFont));
                    ptTrees.AddCell(new Phrase("Unit Price", boldFont));
                    ptTrees.AddCell(new Phrase("Total", boldFont));
                    ptTrees.AddCell(new Phrase("Valeur Abres de remplacement", boldFont));
                    ptTrees.AddCell(new Phrase("Net a payer", boldFont));


                    foreach (var i in trees)
                    {
                        num++;

                        // Worked example: 10 trees at a unit price of 500 give a total of 5000, a
                        // replacement value of 20% (1000) and a net of 4000. Only the net amount
                        // goes into Treestotal.
                        double treeprice = Convert.ToInt32(getTreePrice(i.Treename));
                        double total = i.Number * treeprice;
                        double replacement = total * 0.20;
                        double net = total - replacement;

                        Treestotal = Treestotal + net;

                        string projtask = i.ProjectTask;
                        if (projtask == "" || projtask == null)
                        {
                            projtask = "None";
                        }

                        ptTrees.AddCell(i.Treename);
                        ptTrees.AddCell(projtask);
                        ptTrees.AddCell(i.Number + "");
                        ptTrees.AddCell(treeprice + "FC");
                        ptTrees.AddCell(total + "FC");
                        ptTrees.AddCell(replacement + "FC");
                        ptTrees.AddCell(net + "FC");

                    }

                    //totals
                    PdfPCell totCell = new PdfPCell(new Phrase("Tree(s) Total: " + Treestotal + "FC"));
                    totCell.Colspan = 7;
                    totCell.HorizontalAlignment = 1;
                    ptTrees.AddCell(totCell);

                    doc.Add(ptTrees);
                }


                //grand total
                double Grandtotal = Fieldstotal + Treestotal;

                // Count() runs both queries again. The TOTAL line appears when either table has
                // rows, even if hasFields or hasTrees kept its section hidden.
                if (fields.Count() != 0 || trees.Count() != 0)
                {
                    Paragraph gtotal = new Paragraph("TOTAL: " + Grandtotal + "FC", boldFont);
                    gtotal.Alignment = 1;
                    doc.Add(gtotal);
                    doc.Add(new Paragraph("\n"));
                }




                //Signatures
                string sigBlank = "__________________________________";
                // Each of the four signatories takes two lines in the two-column table: a row of
                // signature blanks, then a label row. A row of single spaces separates one
                // signatory from the next.
                PdfPTable signtable1 = new PdfPTable(2);
                signtable1.HorizontalAlignment = 1;
                signtable1.WidthPercentage = 100;
                signtable1.DefaultCell.Border = 0;
                signtable1.AddCell(sigBlank);
                signtable1.AddCell(sigBlank);
                signtable1.AddCell("Nom du Bénéficiaire");
                signtable1.AddCell("Date et Signature");
                signtable1.AddCell(" ");
                signtable1.AddCell(" ");
                signtable1.AddCell(sigBlank);
                signtable1.AddCell(sigBlank);
                signtable1.AddCell("Nom du Représentant FenberaGold");
                signtable1.AddCell("Date et Signature");
                signtable1.AddCell(" ");
                signtable1.AddCell(" ");
                signtable1.AddCell(sigBlank);
                signtable1.AddCell(sigBlank);
                signtable1.AddCell("Nom du Témoin");
                signtable1.AddCell("Date et Signature");
                signtable1.AddCell(" ");
                signtable1.AddCell(" ");
                signtable1.AddCell(sigBlank);
                signtable1.AddCell(sigBlank);
                signtable1.AddCell("Nom du Représentant du Gouvernement");
                signtable1.AddCell("Date et Signature");

                doc.Add(signtable1);

                doc.Add(new Paragraph("\n"));



                //disclaimer
                doc.Add(new Paragraph("En apposant ma signature sur ce formulaire de compensation résumé ci-haut, je confirme que j’ai été consulté dans le processus et je consens:", italicFont));

                // The consent text is written as separate paragraphs. The third continues the
                // second sentence, with its line break placed by hand.
                doc.Add(new Paragraph("  - Que J’ai reçu la compensation de mes biens affectés par Fenbera Gold Project.", italicFont));
                doc.Add(new Paragraph("  - Je laisserai vacante ma parcelle/concession dans les 7 jours suivant le plan particulier de", italicFont));
                doc.Add(new Paragraph("    déménagement de mon village.", italicFont));



            }
            catch (DocumentException de)
            {
                // Document and IO errors are rethrown to the caller, and the finally block still
                // closes the document, leaving whatever was written so far on disk.
                throw de;
            }
            catch (IOException ioe)
            {
                throw ioe;
            }
            finally
            {
                // Closing writes out the PDF and releases the file stream on both the success path
                // and the error path.
                doc.Close();
            }
            // Only the file name is returned. The caller must combine it with the PDFs folder to
            // reach the file.
            return filename;

        }
    }
}
