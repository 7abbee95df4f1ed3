-- Schema of CalmeTor.db: one table per ClassMap of CalmeTor.Data, with the column names
-- FluentNHibernate uses, plus the packaging link tables.
-- Make the database in the program's folder with: sqlite3 CalmeTor.db < CalmeTor.sql

CREATE TABLE Versao (
    VersaoId INTEGER PRIMARY KEY AUTOINCREMENT,
    Numero INTEGER
);

CREATE TABLE TipoEmbalagem (
    TipoEmbalagemId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT NOT NULL,
    Ativo INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Variedades (
    VariedadeId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT,
    Sigla TEXT,
    Ativo INTEGER
);

CREATE TABLE Caixas (
    CaixaId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT NOT NULL,
    Sigla TEXT NOT NULL,
    Ativo INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Calibres (
    CalibreId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT NOT NULL,
    Sigla TEXT NOT NULL,
    SiglaUsa TEXT,
    NumeroPallet TEXT,
    Ativo INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Cores (
    CorId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT NOT NULL,
    Sigla TEXT NOT NULL,
    Ativo INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Sacolas (
    SacolaId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT,
    Sigla TEXT,
    DescricaoEtiquetaUsa TEXT,
    Ativo INTEGER
);

CREATE TABLE Embalagens (
    EmbalagemId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT NOT NULL,
    Ean TEXT,
    Sscc TEXT,
    Peso INTEGER,
    MargemEtqEuropa INTEGER,
    FonteEtqEuropa INTEGER,
    IsCaixaCumbuca INTEGER NOT NULL,
    Usa INTEGER,
    Europa INTEGER,
    Ativo INTEGER NOT NULL DEFAULT 1,
    MargemEtqEuropaPplb INTEGER,
    EmbalagemPridatro INTEGER,
    DescricaoPridatro TEXT,
    EanPridatro TEXT,
    TipoEmbalagem_id INTEGER,
    Variedade_id INTEGER REFERENCES Variedades
);

CREATE TABLE EmbalagemCaixa (
    Embalagem_id INTEGER NOT NULL REFERENCES Embalagens,
    Caixa_id INTEGER NOT NULL REFERENCES Caixas
);

CREATE TABLE EmbalagemCalibre (
    Embalagem_id INTEGER NOT NULL REFERENCES Embalagens,
    Calibre_id INTEGER NOT NULL REFERENCES Calibres
);

CREATE TABLE EmbalagemCor (
    Embalagem_id INTEGER NOT NULL REFERENCES Embalagens,
    Cor_id INTEGER NOT NULL REFERENCES Cores
);

CREATE TABLE EmbalagemSacola (
    Embalagem_id INTEGER NOT NULL REFERENCES Embalagens,
    Sacola_id INTEGER NOT NULL REFERENCES Sacolas
);

CREATE TABLE Exportadores (
    ExportadorId INTEGER PRIMARY KEY AUTOINCREMENT,
    Codigo INTEGER,
    Nome TEXT NOT NULL,
    Sigla TEXT NOT NULL,
    Ativo INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Produtores (
    ProdutorId INTEGER PRIMARY KEY AUTOINCREMENT,
    Codigo INTEGER,
    Nome TEXT,
    NomeFazenda TEXT,
    Ativo INTEGER,
    Exportador_id INTEGER REFERENCES Exportadores
);

CREATE TABLE Areas (
    AreaId INTEGER PRIMARY KEY AUTOINCREMENT,
    Produtor_id INTEGER REFERENCES Produtores,
    Variedade_id INTEGER,
    Nome TEXT,
    AdabAdagro TEXT
);

CREATE TABLE Ggns (
    GgnId INTEGER PRIMARY KEY AUTOINCREMENT,
    Descricao TEXT,
    Numero TEXT,
    Produtor_id INTEGER REFERENCES Produtores
);

CREATE TABLE Lcode (
    LcodeId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT,
    Ativo INTEGER NOT NULL DEFAULT 1
);

CREATE TABLE Importadores (
    ImportadorId INTEGER PRIMARY KEY AUTOINCREMENT,
    Codigo INTEGER,
    Nome TEXT,
    Sigla TEXT,
    GgnCaixa INTEGER,
    GgnCumbuca INTEGER,
    EtiquetaOharu INTEGER,
    EtiquetaEuropa INTEGER,
    Ativo INTEGER,
    Lcode_id INTEGER REFERENCES Lcode
);

CREATE TABLE Produtos (
    ProdutoId INTEGER NOT NULL PRIMARY KEY,
    Nome TEXT,
    Peso INTEGER,
    Variedade TEXT,
    Calibre TEXT,
    Caixa TEXT,
    Cor TEXT,
    Sacola TEXT
);

CREATE TABLE TaxaFrios (
    TaxaFrioId INTEGER PRIMARY KEY AUTOINCREMENT,
    Nome TEXT,
    HoraInicial TEXT,
    HoraFinal TEXT,
    Valor REAL
);

CREATE TABLE Usuarios (
    UsuarioId INTEGER PRIMARY KEY AUTOINCREMENT,
    Login TEXT UNIQUE,
    Nome TEXT,
    Senha TEXT,
    DataCadastro TEXT,
    DataCancelamento TEXT,
    MudaProdutor INTEGER NOT NULL DEFAULT 0,
    Ativo INTEGER NOT NULL DEFAULT 1,
    Produtor_id INTEGER REFERENCES Produtores
);

CREATE TABLE Acessos (
    AcessoId INTEGER PRIMARY KEY AUTOINCREMENT,
    Descricao TEXT,
    Numero TEXT NOT NULL,
    Usuario_id INTEGER NOT NULL REFERENCES Usuarios
);

-- Login requires database version 2.
INSERT INTO Versao (VersaoId, Numero) VALUES (1, 2);

-- The packaging screen treats the type named "CAIXA" as a box; the other kind is the punnet.
INSERT INTO TipoEmbalagem (TipoEmbalagemId, Nome, Ativo) VALUES (1, 'Caixa', 1);
INSERT INTO TipoEmbalagem (TipoEmbalagemId, Nome, Ativo) VALUES (2, 'Cumbuca', 1);
