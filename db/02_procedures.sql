-- Renumber a household: the household row and its claimants.
CREATE PROCEDURE [dbo].[Proc_Edit_household_number]
    @CurrentHHNumber VARCHAR(50),
    @NewHHNumber VARCHAR(50)
AS
BEGIN
    UPDATE [dbo].[HOUSEHOLD] SET [HHNumber] = @NewHHNumber WHERE [HHNumber] = @CurrentHHNumber
    UPDATE [dbo].[HHCLAIMER] SET [HHNumber] = @NewHHNumber WHERE [HHNumber] = @CurrentHHNumber
END
GO
-- Renumber a claimant's ID everywhere it is held.
CREATE PROCEDURE [dbo].[Proc_Edit_id_number]
    @CurrentIDNumber VARCHAR(50),
    @NewIDNumber VARCHAR(50)
AS
BEGIN
    UPDATE [dbo].[HHCLAIMER] SET [IDnumber] = @NewIDNumber WHERE [IDnumber] = @CurrentIDNumber
    UPDATE [dbo].[COMP_CROPS] SET [IDnumber] = @NewIDNumber WHERE [IDnumber] = @CurrentIDNumber
    UPDATE [dbo].[COMP_FIELDS] SET [IDnumber] = @NewIDNumber WHERE [IDnumber] = @CurrentIDNumber
    UPDATE [dbo].[COMP_TREES] SET [IDnumber] = @NewIDNumber WHERE [IDnumber] = @CurrentIDNumber
    UPDATE [dbo].[FURTHER_INFO] SET [IDnumber] = @NewIDNumber WHERE [IDnumber] = @CurrentIDNumber
    UPDATE [dbo].[GPS_STATUS] SET [IDNumber] = @NewIDNumber WHERE [IDNumber] = @CurrentIDNumber
END
GO
