<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="PruebaTecnica.Global" %>
